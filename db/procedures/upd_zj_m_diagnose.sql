-- Changes a row of zj_m_diagnose; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_zj_m_diagnose(
  p_m_diagnose_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_diagnose_result IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_direction_medicine IN VARCHAR2,
  p_is_countercheck IN NUMBER,
  p_countercheck_days IN NUMBER,
  p_countercheck_content IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE zj_m_diagnose SET modify_by = p_modify_by, use_state_id = p_use_state_id, diagnose_result = p_diagnose_result, pym = f_pym(p_diagnose_result), memo = p_memo, place = p_place, "key" = p_key, is_show = p_is_show, is_defalt_show = p_is_defalt_show, direction_medicine = p_direction_medicine, is_countercheck = p_is_countercheck, countercheck_days = p_countercheck_days, countercheck_content = p_countercheck_content, modify_time = sysdate
   WHERE m_diagnose_id = p_m_diagnose_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
