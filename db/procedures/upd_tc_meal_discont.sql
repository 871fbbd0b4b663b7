-- Changes a row of tc_meal_discont, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tc_meal_discont(
  p_meal_discont_id IN NUMBER,
  p_meal_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_discount IN NUMBER,
  p_dis_start_time IN DATE,
  p_dis_end_time IN DATE,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tc_meal_discont SET meal_id = p_meal_id,
         use_state_id = p_use_state_id,
         modify_by = p_modify_by,
         discount = p_discount,
         dis_start_time = p_dis_start_time,
         dis_end_time = p_dis_end_time,
         place = p_place,
         memo = p_memo,
         modify_time = sysdate
   WHERE meal_discont_id = p_meal_discont_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
