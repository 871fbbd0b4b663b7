-- Changes a row of xm_wk_summary, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_wk_summary(
  p_wk_summary_id IN NUMBER,
  p_item_id IN NUMBER,
  p_worker_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_check_result_flag_id IN NUMBER,
  p_content IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_pym IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE xm_wk_summary SET item_id = p_item_id,
         worker_id = p_worker_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         check_result_flag_id = p_check_result_flag_id,
         content = p_content,
         memo = p_memo,
         place = p_place,
         pym = p_pym,
         "key" = p_key,
         can_del = p_can_del,
         is_show = p_is_show,
         is_defalt_show = p_is_defalt_show,
         modify_time = sysdate
   WHERE wk_summary_id = p_wk_summary_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
