-- Changes a row of fw_cusilltoills; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_cusilltoills(
  p_dyid IN NUMBER,
  p_autoid IN NUMBER,
  p_ill_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_cusilltoills SET autoid = p_autoid, ill_id = p_ill_id
   WHERE dyid = p_dyid;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
