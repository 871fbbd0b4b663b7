-- Changes a row of fw_bodytype; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_bodytype(
  p_bodytype_id IN NUMBER,
  p_bodynode_type_id IN NUMBER,
  p_bodytype_name IN VARCHAR2,
  p_father IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_bodytype SET bodynode_type_id = p_bodynode_type_id, bodytype_name = p_bodytype_name, father = p_father
   WHERE bodytype_id = p_bodytype_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
