-- Adds a row to fw_srvcrerstlog.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_srvcrerstlog(
  p_rsttablename IN VARCHAR2,
  p_rsttableid IN NUMBER,
  p_isemployee IN NUMBER,
  p_acscode IN VARCHAR2,
  p_acsname IN VARCHAR2,
  p_acsip IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_srvcrerstlog(srvcrerstlog_id, rsttablename, rsttableid, isemployee, acscode, acsname, acsip, crersttime)
  VALUES (seq_fw_srvcrerstlog.nextval, p_rsttablename, p_rsttableid, p_isemployee, p_acscode, p_acsname, p_acsip, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
