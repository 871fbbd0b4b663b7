-- Changes a row of fw_recheckitemset; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_recheckitemset(
  p_item_id IN NUMBER,
  p_item_name IN VARCHAR2,
  p_father IN NUMBER,
  p_node_type_id IN NUMBER,
  p_is_select IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_recheckitemset SET item_name = p_item_name, father = p_father, node_type_id = p_node_type_id, is_select = p_is_select
   WHERE item_id = p_item_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
