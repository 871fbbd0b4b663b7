-- Changes a finding of a main check; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_zj_mc_detail(
  p_mc_detail_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_ksnameid IN NUMBER,
  p_check_result IN VARCHAR2,
  p_advice IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_mc_hist_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE zj_mc_detail SET modify_by = p_modify_by, modify_time = sysdate, use_state_id = p_use_state_id, ksnameid = p_ksnameid, check_result = p_check_result,
         pym = f_pym(p_check_result), advice = p_advice, place = p_place, memo = p_memo, mc_hist_id = p_mc_hist_id
   WHERE mc_detail_id = p_mc_detail_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
