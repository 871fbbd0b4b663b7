-- Adds a row to fw_grptosrvbody.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_grptosrvbody(
  p_group_id IN NUMBER,
  p_body_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_grptosrvbody(grpsrvbody_id, group_id, body_id, isdefault, isuse)
  VALUES (seq_fw_grptosrvbody.nextval, p_group_id, p_body_id, p_isdefault, p_isuse);
  p_flag := '0';
END;
$$
DELIMITER ;
