-- Adds a row to tc_meal_type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tc_meal_type(
  p_use_state_id IN NUMBER,
  p_create_by IN NUMBER,
  p_meal_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_meal_type WHERE meal_type_name = p_meal_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_tc_meal_type.nextval;
  INSERT INTO tc_meal_type(meal_type_id, use_state_id, create_by, meal_type_name, memo, "key", is_defalt_show, is_show, can_del, place, create_time, pym)
  VALUES (v_id, p_use_state_id, p_create_by, p_meal_type_name, p_memo, p_key, p_is_defalt_show, p_is_show, p_can_del, v_id, sysdate, f_pym(p_meal_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
