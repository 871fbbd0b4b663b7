-- Adds a row to wj_qst_item_result_mdl.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wj_qst_item_result_mdl(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_qst_item_id IN NUMBER,
  p_item_id IN NUMBER,
  p_result_name IN VARCHAR2,
  p_result_value IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO wj_qst_item_result_mdl(qst_item_result_mdl_id, create_by, use_state_id, qst_item_id, item_id, result_name, result_value, memo, "key", can_del, is_show, is_defalt_show, create_time, place, pym)
  VALUES (seq_wj_qst_item_result_mdl.nextval, p_create_by, p_use_state_id, p_qst_item_id, p_item_id, p_result_name, p_result_value, p_memo, p_key, p_can_del, p_is_show, p_is_defalt_show, sysdate, seq_wj_qst_item_result_mdl.currval, f_pym(p_result_name));
  p_flag := '0';
END;
$$
DELIMITER ;
