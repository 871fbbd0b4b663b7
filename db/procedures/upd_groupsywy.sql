-- Sets the salesperson of a group batch (kept in its use_state_id); E0002 when the batch is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_GroupsYwy(
  p_gr_batch_id IN NUMBER,
  p_ywy_id IN NUMBER,
  p_work_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tt_gr_batch SET use_state_id = p_ywy_id, modify_by = p_work_id, modify_time = sysdate WHERE gr_batch_id = p_gr_batch_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
