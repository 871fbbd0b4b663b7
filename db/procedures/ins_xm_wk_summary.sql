-- Adds a row to xm_wk_summary.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_wk_summary(
  p_item_id IN NUMBER,
  p_worker_id IN NUMBER,
  p_creat_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_check_result_flag_id IN NUMBER,
  p_content IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2,
  p_id OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_xm_wk_summary.nextval;
  INSERT INTO xm_wk_summary(wk_summary_id, item_id, worker_id, creat_by, use_state_id, check_result_flag_id, content, memo, "key", can_del, is_show, is_defalt_show, place, create_time, pym)
  VALUES (v_id, p_item_id, p_worker_id, p_creat_by, p_use_state_id, p_check_result_flag_id, p_content, p_memo, p_key, p_can_del, p_is_show, p_is_defalt_show, v_id, sysdate, f_pym(p_content));
  p_id := v_id;
  p_flag := '0';
END;
$$
DELIMITER ;
