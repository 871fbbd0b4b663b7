-- Changes a row of tc_meal_com, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tc_meal_com(
  p_meal_com_id IN NUMBER,
  p_meal_id IN NUMBER,
  p_com_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tc_meal_com SET meal_id = p_meal_id,
         com_id = p_com_id,
         use_state_id = p_use_state_id,
         modify_by = p_modify_by,
         place = p_place,
         memo = p_memo,
         modify_time = sysdate
   WHERE meal_com_id = p_meal_com_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
