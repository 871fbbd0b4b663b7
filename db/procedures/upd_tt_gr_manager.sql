-- Changes a row of tt_gr_manager, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tt_gr_manager(
  p_gr_manager_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_cid IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_group_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE tt_gr_manager SET modify_by = p_modify_by, cid = p_cid, place = p_place, memo = p_memo, use_state_id = p_use_state_id, group_id = p_group_id, modify_time = sysdate
   WHERE gr_manager_id = p_gr_manager_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
