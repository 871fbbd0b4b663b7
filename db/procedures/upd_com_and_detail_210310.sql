-- Changes a combo and replaces its items; -100 when the code is taken, E0001 when the name is, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_com_and_detail_210310(
  p_com_id IN NUMBER,
  p_com_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_com_name IN VARCHAR2,
  p_com_price IN NUMBER,
  p_pay_price IN NUMBER,
  p_discount IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_is_before_eat IN NUMBER,
  p_applysex IN NUMBER,
  p_pro_name IN VARCHAR2,
  p_pym IN VARCHAR2,
  p_worker_ip IN VARCHAR2,
  p_m_price IN NUMBER,
  p_is_web IN NUMBER,
  p_flag OUT VARCHAR2,
  p_com_code IN VARCHAR2,
  p_item_id_string IN VARCHAR2,
  p_count IN NUMBER,
  p_is_private IN NUMBER,
  p_is_barcodeprint IN NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_com WHERE length(p_com_code) > 0 AND com_code = p_com_code AND com_id <> p_com_id;
  IF n > 0 THEN
    p_flag := '-100';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM tc_com WHERE com_name = p_com_name AND com_id <> p_com_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tc_com SET com_type_id = p_com_type_id,
         use_state_id = p_use_state_id,
         com_name = p_com_name,
         com_price = p_com_price,
         pay_price = p_pay_price,
         discount = p_discount,
         memo = p_memo,
         "key" = p_key,
         can_del = p_can_del,
         is_show = p_is_show,
         is_defalt_show = p_is_defalt_show,
         is_before_eat = p_is_before_eat,
         pro_name = p_pro_name,
         pym = nvl(p_pym, f_pym(p_com_name)),
         applysex = p_applysex,
         m_price = p_m_price,
         is_web = p_is_web,
         com_code = p_com_code,
         is_private = p_is_private,
         is_barcodeprint = p_is_barcodeprint,
         place = p_place, modify_by = p_modify_by, modify_time = sysdate
   WHERE com_id = p_com_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  v_id := p_com_id;
  DELETE FROM tc_com_detail WHERE com_id = v_id;
  FOR i IN 1 .. nvl(p_count, 0) LOOP
    IF length(trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1))) > 0 THEN
      INSERT INTO tc_com_detail(com_detail_id, com_id, item_id, use_state_id, place, create_by, create_time) VALUES (seq_tc_com_detail.nextval, v_id, trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1)), 1, i, p_modify_by, sysdate);
    END IF;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
