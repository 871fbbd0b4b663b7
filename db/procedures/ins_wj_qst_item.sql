-- Adds a row to wj_qst_item.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wj_qst_item(
  p_qst_item_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_result_type_id IN NUMBER,
  p_qst_item_name IN VARCHAR2,
  p_show_unit_name IN VARCHAR2,
  p_is_must_fill IN NUMBER,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER)
AS
BEGIN
  INSERT INTO wj_qst_item(qst_item_id, qst_item_type_id, create_by, use_state_id, result_type_id, qst_item_name, show_unit_name, is_must_fill, memo, "key", can_del, is_show, is_defalt_show, create_time, place, pym)
  VALUES (seq_wj_qst_item.nextval, p_qst_item_type_id, p_create_by, p_use_state_id, p_result_type_id, p_qst_item_name, p_show_unit_name, p_is_must_fill, p_memo, p_key, p_can_del, p_is_show, p_is_defalt_show, sysdate, seq_wj_qst_item.currval, f_pym(p_qst_item_name));
END;
$$
DELIMITER ;
