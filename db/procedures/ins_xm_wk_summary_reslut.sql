-- Adds a row to xm_wk_summary_reslut.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_wk_summary_reslut(
  p_worker_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_worker_result_disc_id IN NUMBER,
  p_worker_ks_summary_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_xm_wk_summary_reslut.nextval;
  INSERT INTO xm_wk_summary_reslut(worker_summary_reslut_id, worker_id, create_by, use_state_id, worker_result_disc_id, worker_ks_summary_id, memo, place, create_time)
  VALUES (v_id, p_worker_id, p_create_by, p_use_state_id, p_worker_result_disc_id, p_worker_ks_summary_id, p_memo, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
