-- Adds a finding (summary line) to a main check; E0002 when the main check is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_zj_mc_detail(
  p_create_by IN NUMBER,
  p_mc_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_ksnameid IN NUMBER,
  p_item_name IN VARCHAR2,
  p_check_result IN VARCHAR2,
  p_advice IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_mc_hist_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM zj_main_check WHERE mc_id = p_mc_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO zj_mc_detail(mc_detail_id, create_by, create_time, mc_id, use_state_id, ksnameid, item_name, check_result, advice, memo, mc_hist_id, pym, place)
  VALUES (seq_zj_mc_detail.nextval, p_create_by, sysdate, p_mc_id, p_use_state_id, p_ksnameid, p_item_name, p_check_result, p_advice, p_memo, p_mc_hist_id, f_pym(p_check_result), seq_zj_mc_detail.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
