-- Changes a row of tc_meal_type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tc_meal_type(
  p_meal_type_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_meal_type_name IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_meal_type WHERE meal_type_name = p_meal_type_name AND meal_type_id <> p_meal_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tc_meal_type SET use_state_id = p_use_state_id,
         modify_by = p_modify_by,
         meal_type_name = p_meal_type_name,
         place = p_place,
         memo = p_memo,
         "key" = p_key,
         is_defalt_show = p_is_defalt_show,
         is_show = p_is_show,
         can_del = p_can_del,
         modify_time = sysdate,
         pym = f_pym(p_meal_type_name)
   WHERE meal_type_id = p_meal_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
