-- Adds a diagnosis to a main check; E0002 when the main check is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_zj_mc_diagnose(
  p_create_by IN NUMBER,
  p_mc_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_diagnose_result IN VARCHAR2,
  p_is_countercheck IN NUMBER,
  p_countercheck_days IN NUMBER,
  p_direction_medicine IN VARCHAR2,
  p_COUNTERCHECK_CONTENT IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM zj_main_check WHERE mc_id = p_mc_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO zj_mc_diagnose(main_check_diagnose_id, create_by, create_time, mc_id, memo, diagnose_result, is_countercheck, countercheck_days, direction_medicine, countercheck_content)
  VALUES (seq_zj_mc_diagnose.nextval, p_create_by, sysdate, p_mc_id, p_memo, p_diagnose_result, p_is_countercheck, p_countercheck_days, p_direction_medicine, p_COUNTERCHECK_CONTENT);
  p_flag := '0';
END;
$$
DELIMITER ;
