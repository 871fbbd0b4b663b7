-- Deletes a row of fw_srvcrerstlog; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_fw_srvcrerstlog(
  p_srvcrerstlog_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM fw_srvcrerstlog WHERE srvcrerstlog_id = p_srvcrerstlog_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
