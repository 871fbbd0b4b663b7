-- Adds a row to xm_item_node_type.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_item_node_type(
  p_item_id IN NUMBER,
  p_note_meaning_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_xm_item_node_type.nextval;
  INSERT INTO xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id, create_by, place, create_time)
  VALUES (v_id, p_item_id, p_note_meaning_type_id, p_create_by, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
