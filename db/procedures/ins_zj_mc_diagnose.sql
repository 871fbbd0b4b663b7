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
BEGIN
  ins_zj_mc_diagnose191105(p_create_by, NULL, p_mc_id, p_memo, p_diagnose_result, p_is_countercheck, p_countercheck_days,
    p_direction_medicine, p_COUNTERCHECK_CONTENT, p_flag);
END;
$$
DELIMITER ;
