-- Adds a row to xm_wk_result_disc, its pinyin initials (pym) those of the result.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_wk_result_disc1(
  p_item_id IN NUMBER,
  p_check_result_flag_id IN NUMBER,
  p_create_by IN NUMBER,
  p_worker_id IN NUMBER,
  p_result IN VARCHAR2,
  p_describe IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_is_zyyxzb IN NUMBER,
  p_jb_zyyxzb_type_id IN NUMBER,
  p_agedown IN NUMBER,
  p_ageup IN NUMBER,
  p_flag OUT VARCHAR2,
  p_id OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_xm_wk_result_disc.nextval;
  INSERT INTO xm_wk_result_disc(worker_result_disc_id, item_id, check_result_flag_id, create_by, worker_id, result, "describe", memo, use_state_id, is_show, can_del, is_defalt_show, is_zyyxzb, jb_zyyxzb_type_id, agedown, ageup, place, create_time, pym)
  VALUES (v_id, p_item_id, p_check_result_flag_id, p_create_by, p_worker_id, p_result, p_describe, p_memo, p_use_state_id, p_is_show, p_can_del, p_is_defalt_show, p_is_zyyxzb, p_jb_zyyxzb_type_id, p_agedown, p_ageup, v_id, sysdate, f_pym(p_result));
  p_id := v_id;
  p_flag := '0';
END;
$$
DELIMITER ;
