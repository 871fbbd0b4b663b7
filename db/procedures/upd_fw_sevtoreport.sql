-- Changes a row of fw_sevtoreport; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_sevtoreport(
  p_srvtoreport_id IN NUMBER,
  p_report_id IN NUMBER,
  p_body_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_sevtoreport SET report_id = p_report_id, body_id = p_body_id
   WHERE srvtoreport_id = p_srvtoreport_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
