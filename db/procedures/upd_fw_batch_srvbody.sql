-- Changes a row of fw_batch_srvbody; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_batch_srvbody(
  p_Batch_Srvbody_Id IN NUMBER,
  p_gr_batch_id IN NUMBER,
  p_body_id IN NUMBER,
  p_is_finished IN NUMBER,
  p_finish_time IN DATE,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_batch_srvbody SET gr_batch_id = p_gr_batch_id, body_id = p_body_id, is_finished = p_is_finished, finish_time = p_finish_time
   WHERE batch_srvbody_id = p_Batch_Srvbody_Id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
