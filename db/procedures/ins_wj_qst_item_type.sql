-- Adds a row to wj_qst_item_type.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wj_qst_item_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_qst_item_type_name IN VARCHAR2,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO wj_qst_item_type(qst_item_type_id, create_by, use_state_id, qst_item_type_name, father, memo, "key", can_del, is_show, is_defalt_show, create_time, place, pym)
  VALUES (seq_wj_qst_item_type.nextval, p_create_by, p_use_state_id, p_qst_item_type_name, p_father, p_memo, p_key, p_can_del, p_is_show, p_is_defalt_show, sysdate, seq_wj_qst_item_type.currval, f_pym(p_qst_item_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
