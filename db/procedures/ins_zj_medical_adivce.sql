-- Adds a row to zj_medical_advice.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_zj_medical_adivce(
  p_medical_advice IN VARCHAR2,
  p_modify_by IN NUMBER,
  p_flag OUT VARCHAR2,
  p_new_id OUT NUMBER)
AS
BEGIN
  INSERT INTO zj_medical_advice(zj_medical_advice_id, medical_advice, use_state_id, modify_by, modify_time)
  VALUES (seq_zj_medical_advice.nextval, p_medical_advice, 1, p_modify_by, sysdate);
  p_new_id := seq_zj_medical_advice.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
