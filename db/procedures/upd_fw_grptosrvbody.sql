-- Changes a row of fw_grptosrvbody; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_grptosrvbody(
  p_grpsrvbody_id IN NUMBER,
  p_group_id IN NUMBER,
  p_body_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_grptosrvbody SET group_id = p_group_id, body_id = p_body_id, isdefault = p_isdefault, isuse = p_isuse
   WHERE grpsrvbody_id = p_grpsrvbody_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
