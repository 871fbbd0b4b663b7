-- Changes a row of fw_bodytype_nodetype; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_bodytype_nodetype(
  p_bodynode_type_id IN NUMBER,
  p_typename IN VARCHAR2,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_bodytype_nodetype SET typename = p_typename, place = p_place
   WHERE bodynode_type_id = p_bodynode_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
