-- Adds a row to tc_com; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tc_com(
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
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_com WHERE com_name = p_com_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_tc_com.nextval;
  INSERT INTO tc_com(com_id, com_type_id, create_by, use_state_id, com_name, com_price, pay_price, discount, memo, "key", can_del, is_show, is_defalt_show, is_before_eat, place, create_time, pym)
  VALUES (v_id, p_com_type_id, p_create_by, p_use_state_id, p_com_name, p_com_price, p_pay_price, p_discount, p_memo, p_key, p_can_del, p_is_show, p_is_defalt_show, p_is_before_eat, v_id, sysdate, f_pym(p_com_name));
  p_flag := '0';
END;
$$
DELIMITER ;
