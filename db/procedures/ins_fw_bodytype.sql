-- Adds a row to fw_bodytype.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_bodytype(
  p_bodynode_type_id IN NUMBER,
  p_bodytype_name IN VARCHAR2,
  p_father IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_bodytype(bodytype_id, bodynode_type_id, bodytype_name, father)
  VALUES (seq_fw_bodytype.nextval, p_bodynode_type_id, p_bodytype_name, p_father);
  p_flag := '0';
END;
$$
DELIMITER ;
