-- Adds a row to fw_recheckitemset.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_recheckitemset(
  p_item_name IN VARCHAR2,
  p_father IN NUMBER,
  p_node_type_id IN NUMBER,
  p_NewId OUT NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_recheckitemset(item_id, item_name, father, node_type_id, is_select)
  VALUES (seq_fw_recheckitemset.nextval, p_item_name, p_father, p_node_type_id, 0);
  p_NewId := seq_fw_recheckitemset.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
