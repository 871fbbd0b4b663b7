-- Adds a check-up package; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tc_meal(
  p_use_state_id IN NUMBER,
  p_meal_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_meal_name IN VARCHAR2,
  p_price IN NUMBER,
  p_s_price IN NUMBER,
  p_discount IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_meal WHERE meal_name = p_meal_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tc_meal(meal_id, use_state_id, meal_type_id, create_by, create_time, meal_name, price, s_price, discount, place, memo, pym)
  VALUES (seq_tc_meal.nextval, p_use_state_id, p_meal_type_id, p_create_by, sysdate, p_meal_name, p_price, p_s_price, p_discount, seq_tc_meal.currval, p_memo, f_pym(p_meal_name));
  p_flag := '0';
END;
$$
DELIMITER ;
