-- Changes a row of xm_summary, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_summary1(
  p_summary_id IN NUMBER,
  p_item_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_check_result_flag_id IN NUMBER,
  p_content IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_is_zyyxzb IN NUMBER,
  p_jb_zyyxzb_type_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE xm_summary SET item_id = p_item_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         check_result_flag_id = p_check_result_flag_id,
         content = p_content,
         place = p_place,
         memo = p_memo,
         "key" = p_key,
         is_defalt_show = p_is_defalt_show,
         is_show = p_is_show,
         can_del = p_can_del,
         is_zyyxzb = p_is_zyyxzb,
         jb_zyyxzb_type_id = p_jb_zyyxzb_type_id,
         modify_time = sysdate,
         pym = f_pym(p_content)
   WHERE summary_id = p_summary_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
