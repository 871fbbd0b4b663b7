-- Adds a row to fw_bodytype_nodetype.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_bodytype_nodetype(
  p_typename IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_bodytype_nodetype(bodynode_type_id, typename)
  VALUES (seq_fw_bodytype_nodetype.nextval, p_typename);
  p_flag := '0';
END;
$$
DELIMITER ;
