-- Changes a check-up package; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tc_meal(
  p_meal_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_meal_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_meal_name IN VARCHAR2,
  p_price IN NUMBER,
  p_s_price IN NUMBER,
  p_discount IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_meal WHERE meal_name = p_meal_name AND meal_id <> p_meal_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tc_meal SET use_state_id = p_use_state_id, meal_type_id = p_meal_type_id, modify_by = p_modify_by, modify_time = sysdate, meal_name = p_meal_name,
         price = p_price, s_price = p_s_price, discount = p_discount, place = p_place, memo = p_memo, pym = f_pym(p_meal_name)
   WHERE meal_id = p_meal_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
