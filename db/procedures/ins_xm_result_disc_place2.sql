-- Adds a row to xm_result_disc, its pinyin initials (pym) those of the result.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_result_disc_place2(
  p_item_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_check_result_flag_id IN NUMBER,
  p_create_by IN NUMBER,
  p_result IN VARCHAR2,
  p_describe IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_place IN NUMBER,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_is_zyyxzb IN NUMBER,
  p_jb_zyyxzb_type_id IN NUMBER,
  p_agedown IN NUMBER,
  p_ageup IN NUMBER,
  p_create_summary IN NUMBER,
  p_select_diagnosis IN NUMBER,
  p_flag OUT VARCHAR2,
  p_id OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_xm_result_disc.nextval;
  INSERT INTO xm_result_disc(result_disc_id, item_id, use_state_id, check_result_flag_id, create_by, result, "describe", memo, "key", place, can_del, is_show, is_defalt_show, is_zyyxzb, jb_zyyxzb_type_id, agedown, ageup, create_summary, select_diagnosis, create_time, pym)
  VALUES (v_id, p_item_id, p_use_state_id, p_check_result_flag_id, p_create_by, p_result, p_describe, p_memo, p_key, p_place, p_can_del, p_is_show, p_is_defalt_show, p_is_zyyxzb, p_jb_zyyxzb_type_id, p_agedown, p_ageup, p_create_summary, p_select_diagnosis, sysdate, f_pym(p_result));
  p_id := v_id;
  p_flag := '0';
END;
$$
DELIMITER ;
