-- Changes an arrangement; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_arrange(
  p_arrange_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_state_time IN DATE,
  p_end_time IN DATE,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_arrange SET use_state_id = p_use_state_id, modify_by = p_modify_by, state_time = p_state_time, end_time = p_end_time, memo = p_memo, place = p_place
   WHERE arrange_id = p_arrange_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
