-- Changes a row of cx_bar_gr_com, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_cx_bar_gr_com(
  p_bar_gr_com_id IN NUMBER,
  p_bar_gr_id IN NUMBER,
  p_com_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE cx_bar_gr_com SET bar_gr_id = p_bar_gr_id,
         com_id = p_com_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         place = p_place,
         memo = p_memo,
         modify_time = sysdate
   WHERE bar_gr_com_id = p_bar_gr_com_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
