-- Changes a row of fw_recheckabs; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_recheckabs(
  p_auto_id IN NUMBER,
  p_abs_id IN NUMBER,
  p_recheckks_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_recheckabs SET abs_id = p_abs_id, recheckks_id = p_recheckks_id
   WHERE auto_id = p_auto_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
