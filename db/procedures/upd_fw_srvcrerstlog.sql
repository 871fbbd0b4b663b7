-- Changes a row of fw_srvcrerstlog; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_srvcrerstlog(
  p_srvcrerstlog_id IN NUMBER,
  p_rsttablename IN VARCHAR2,
  p_rsttableid IN NUMBER,
  p_isemployee IN NUMBER,
  p_acscode IN VARCHAR2,
  p_acsname IN VARCHAR2,
  p_acsip IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_srvcrerstlog SET rsttablename = p_rsttablename, rsttableid = p_rsttableid, isemployee = p_isemployee, acscode = p_acscode, acsname = p_acsname, acsip = p_acsip
   WHERE srvcrerstlog_id = p_srvcrerstlog_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
