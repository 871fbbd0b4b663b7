-- Adds a row to fw_recheckabs.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_recheckabs(
  p_abs_id IN NUMBER,
  p_recheckks_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_recheckabs(auto_id, abs_id, recheckks_id)
  VALUES (seq_fw_recheckabs.nextval, p_abs_id, p_recheckks_id);
  p_flag := '0';
END;
$$
DELIMITER ;
