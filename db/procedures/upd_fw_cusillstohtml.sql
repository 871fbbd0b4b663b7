-- Changes a row of fw_cusillstohtml; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_cusillstohtml(
  p_compare_id IN NUMBER,
  p_autoid IN NUMBER,
  p_crersthtml_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_cusillstohtml SET autoid = p_autoid, crersthtml_id = p_crersthtml_id
   WHERE compare_id = p_compare_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
