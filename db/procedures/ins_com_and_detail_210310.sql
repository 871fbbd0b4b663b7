-- Adds a combo with its items (p_item_id_string: p_count comma-separated item ids); -100 when the code is taken, E0001 when the name is.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_com_and_detail_210310(
  p_com_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_com_name IN VARCHAR2,
  p_com_price IN NUMBER,
  p_pay_price IN NUMBER,
  p_discount IN NUMBER,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_is_before_eat IN NUMBER,
  p_item_id_string IN VARCHAR2,
  p_pro_name IN VARCHAR2,
  p_pym IN VARCHAR2,
  p_count IN NUMBER,
  p_applysex IN NUMBER,
  p_m_price IN NUMBER,
  p_is_web IN NUMBER,
  p_flag OUT VARCHAR2,
  p_worker_ip IN VARCHAR2,
  p_com_code IN VARCHAR2,
  p_is_private IN NUMBER,
  p_is_barcodeprint IN NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_com WHERE length(p_com_code) > 0 AND com_code = p_com_code;
  IF n > 0 THEN
    p_flag := '-100';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM tc_com WHERE com_name = p_com_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_tc_com.nextval;
  INSERT INTO tc_com(com_id, com_type_id, use_state_id, com_name, com_price, pay_price, discount, memo, "key", can_del, is_show, is_defalt_show, is_before_eat, pro_name, pym, applysex, m_price, is_web, com_code, is_private, is_barcodeprint, place, create_by, create_time)
  VALUES (v_id, p_com_type_id, p_use_state_id, p_com_name, p_com_price, p_pay_price, p_discount, p_memo, p_key, p_can_del, p_is_show, p_is_defalt_show, p_is_before_eat, p_pro_name, nvl(p_pym, f_pym(p_com_name)), p_applysex, p_m_price, p_is_web, p_com_code, p_is_private, p_is_barcodeprint, v_id, p_create_by, sysdate);
  FOR i IN 1 .. nvl(p_count, 0) LOOP
    IF length(trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1))) > 0 THEN
      INSERT INTO tc_com_detail(com_detail_id, com_id, item_id, use_state_id, place, create_by, create_time) VALUES (seq_tc_com_detail.nextval, v_id, trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1)), 1, i, p_create_by, sysdate);
    END IF;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
