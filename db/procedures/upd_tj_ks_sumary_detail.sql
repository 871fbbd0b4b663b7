-- Changes a row of tj_ks_sumary_detail; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_ks_sumary_detail(
  p_ks_sumary_detail_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_ks_summary_id IN NUMBER,
  p_sum_content IN VARCHAR2,
  p_is_abnormity IN NUMBER,
  p_ks_summary_hst_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_ks_sumary_detail SET modify_by = p_modify_by, use_state_id = p_use_state_id, ks_summary_id = p_ks_summary_id, sum_content = p_sum_content, is_abnormity = p_is_abnormity, ks_summary_hst_id = p_ks_summary_hst_id, memo = p_memo, modify_time = sysdate
   WHERE ks_sumary_detail_id = p_ks_sumary_detail_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
