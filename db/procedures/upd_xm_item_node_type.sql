-- Changes a row of xm_item_node_type, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_item_node_type(
  p_xm_item_node_type_id IN NUMBER,
  p_item_id IN NUMBER,
  p_note_meaning_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE xm_item_node_type SET item_id = p_item_id,
         note_meaning_type_id = p_note_meaning_type_id,
         modify_by = p_modify_by,
         modify_time = sysdate
   WHERE xm_item_node_type_id = p_xm_item_node_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
