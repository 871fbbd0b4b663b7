-- Adds a row to fw_bodytobodymod.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_bodytobodymod(
  p_body_id IN NUMBER,
  p_body_mod_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_bodytobodymod(bodytobodymod_id, body_id, body_mod_id, isdefault, isuse)
  VALUES (seq_fw_bodytobodymod.nextval, p_body_id, p_body_mod_id, p_isdefault, p_isuse);
  p_flag := '0';
END;
$$
DELIMITER ;
