-- Sets the tube barcode that goes with a blood barcode; E0002 when the blood barcode is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_cx_blood_bar_bube_bar(
  p_modify_by IN NUMBER,
  p_blood_bar IN VARCHAR2,
  p_bube_bar IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE cx_blood_bar_bube_bar SET bube_bar = p_bube_bar, modify_by = p_modify_by, modify_time = sysdate WHERE blood_bar = p_blood_bar;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
