-- Changes a row of xm_result_disc, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_result_disc2(
  p_result_disc_id IN NUMBER,
  p_item_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_check_result_flag_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_result IN VARCHAR2,
  p_describe IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_is_zyyxzb IN NUMBER,
  p_jb_zyyxzb_type_id IN NUMBER,
  p_agedown IN NUMBER,
  p_ageup IN NUMBER,
  p_create_summary IN NUMBER,
  p_select_diagnosis IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE xm_result_disc SET item_id = p_item_id,
         use_state_id = p_use_state_id,
         check_result_flag_id = p_check_result_flag_id,
         modify_by = p_modify_by,
         result = p_result,
         "describe" = p_describe,
         place = p_place,
         memo = p_memo,
         "key" = p_key,
         can_del = p_can_del,
         is_show = p_is_show,
         is_defalt_show = p_is_defalt_show,
         is_zyyxzb = p_is_zyyxzb,
         jb_zyyxzb_type_id = p_jb_zyyxzb_type_id,
         agedown = p_agedown,
         ageup = p_ageup,
         create_summary = p_create_summary,
         select_diagnosis = p_select_diagnosis,
         modify_time = sysdate,
         pym = f_pym(p_result)
   WHERE result_disc_id = p_result_disc_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
