-- Deletes a row of fw_batch_srvbody; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_fw_batch_srvbody(
  p_Batch_Srvbody_Id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM fw_batch_srvbody WHERE batch_srvbody_id = p_Batch_Srvbody_Id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
