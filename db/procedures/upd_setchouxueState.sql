-- Marks the registration of a barcode as drawn (p_type 1) or not drawn (0); E0002 when the barcode is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_setchouxueState(
  p_barcode IN VARCHAR2,
  p_wkid IN NUMBER,
  p_type IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_regist SET is_blood = p_type, blood_time = decode(p_type, 1, sysdate, NULL), blood_by = decode(p_type, 1, p_wkid, NULL)
   WHERE barcode = p_barcode;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
