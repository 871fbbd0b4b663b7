-- Changes a row of tc_com; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tc_com(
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
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_com WHERE com_name = p_com_name AND com_id <> p_com_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tc_com SET com_type_id = p_com_type_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         com_name = p_com_name,
         com_price = p_com_price,
         pay_price = p_pay_price,
         discount = p_discount,
         memo = p_memo,
         place = p_place,
         "key" = p_key,
         can_del = p_can_del,
         is_show = p_is_show,
         is_defalt_show = p_is_defalt_show,
         is_before_eat = p_is_before_eat,
         modify_time = sysdate,
         pym = f_pym(p_com_name)
   WHERE com_id = p_com_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
