-- Adds a row to zj_m_diagnose.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_zj_m_diagnose(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_diagnose_result IN VARCHAR2,
  p_memo IN VARCHAR2,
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
  INSERT INTO zj_m_diagnose(m_diagnose_id, create_by, use_state_id, diagnose_result, memo, "key", is_show, is_defalt_show, direction_medicine, is_countercheck, countercheck_days, countercheck_content, create_time, place, pym)
  VALUES (seq_zj_m_diagnose.nextval, p_create_by, p_use_state_id, p_diagnose_result, p_memo, p_key, p_is_show, p_is_defalt_show, p_direction_medicine, p_is_countercheck, p_countercheck_days, p_countercheck_content, sysdate, seq_zj_m_diagnose.currval, f_pym(p_diagnose_result));
  p_flag := '0';
END;
$$
DELIMITER ;
