-- Adds a row to zj_mc_detail.
DELIMITER $$
CREATE OR REPLACE PROCEDURE imp_ins_zj_mc_detail(
  p_create_by IN NUMBER,
  p_mc_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_ksnameid IN NUMBER,
  p_item_name IN VARCHAR2,
  p_check_result IN VARCHAR2,
  p_advice IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_mc_time IN DATE,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO zj_mc_detail(mc_detail_id, create_by, mc_id, use_state_id, ksnameid, item_name, check_result, advice, memo, mc_time, create_time, pym)
  VALUES (seq_zj_mc_detail.nextval, p_create_by, p_mc_id, p_use_state_id, p_ksnameid, p_item_name, p_check_result, p_advice, p_memo, p_mc_time, sysdate, f_pym(p_check_result));
  p_flag := '0';
END;
$$
DELIMITER ;
