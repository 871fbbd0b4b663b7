-- Changes a row of wj_qst_item_type; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_wj_qst_item_type(
  p_qst_item_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_qst_item_type_name IN VARCHAR2,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE wj_qst_item_type SET modify_by = p_modify_by, use_state_id = p_use_state_id, qst_item_type_name = p_qst_item_type_name, pym = f_pym(p_qst_item_type_name), father = p_father, memo = p_memo, place = p_place, "key" = p_key, can_del = p_can_del, is_show = p_is_show, is_defalt_show = p_is_defalt_show, modify_time = sysdate
   WHERE qst_item_type_id = p_qst_item_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
