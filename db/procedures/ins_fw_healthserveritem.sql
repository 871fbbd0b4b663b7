-- Adds a row to fw_healthserveritem.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_healthserveritem(
  p_item_name IN VARCHAR2,
  p_father IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_healthserveritem(item_id, item_name, father)
  VALUES (seq_fw_healthserveritem.nextval, p_item_name, p_father);
  p_flag := '0';
END;
$$
DELIMITER ;
