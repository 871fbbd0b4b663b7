-- Adds a row to fw_sevtoreport.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_sevtoreport(
  p_report_id IN NUMBER,
  p_body_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_sevtoreport(srvtoreport_id, report_id, body_id)
  VALUES (seq_fw_sevtoreport.nextval, p_report_id, p_body_id);
  p_flag := '0';
END;
$$
DELIMITER ;
