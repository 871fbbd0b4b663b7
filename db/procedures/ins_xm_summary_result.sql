-- Adds a row to xm_summary_result.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_summary_result(
  p_m_ks_summary_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_result_disct_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_xm_summary_result.nextval;
  INSERT INTO xm_summary_result(summary_result_id, m_ks_summary_id, create_by, use_state_id, result_disct_id, memo, is_show, can_del, place, create_time)
  VALUES (v_id, p_m_ks_summary_id, p_create_by, p_use_state_id, p_result_disct_id, p_memo, p_is_show, p_can_del, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
