-- Changes a row of zj_medical_advice; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_zj_medical_adivce(
  p_medical_Id IN NUMBER,
  p_medical_advice IN VARCHAR2,
  p_modify_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE zj_medical_advice SET medical_advice = p_medical_advice, modify_by = p_modify_by, modify_time = sysdate
   WHERE zj_medical_advice_id = p_medical_Id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
