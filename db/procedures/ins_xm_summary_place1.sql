-- Adds a row to xm_summary.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_summary_place1(
  p_item_id IN NUMBER,
  p_create_by IN NUMBER,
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
  p_flag OUT VARCHAR2,
  p_id OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_xm_summary.nextval;
  INSERT INTO xm_summary(summary_id, item_id, create_by, use_state_id, check_result_flag_id, content, place, memo, "key", is_defalt_show, is_show, can_del, is_zyyxzb, jb_zyyxzb_type_id, create_time, pym)
  VALUES (v_id, p_item_id, p_create_by, p_use_state_id, p_check_result_flag_id, p_content, p_place, p_memo, p_key, p_is_defalt_show, p_is_show, p_can_del, p_is_zyyxzb, p_jb_zyyxzb_type_id, sysdate, f_pym(p_content));
  p_id := v_id;
  p_flag := '0';
END;
$$
DELIMITER ;
