-- Adds a row to fw_bodymodule.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_bodymodule(
  p_srvbodymodnodetype_id IN NUMBER,
  p_modshow IN VARCHAR2,
  p_modbody IN VARCHAR2,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_create_by_id IN NUMBER,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_NewId OUT NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_bodymodule(body_mod_id, srvbodymodnodetype_id, modshow, modbody, isdefault, isuse, create_by_id, father, memo, create_time)
  VALUES (seq_fw_bodymodule.nextval, p_srvbodymodnodetype_id, p_modshow, p_modbody, p_isdefault, p_isuse, p_create_by_id, p_father, p_memo, sysdate);
  p_NewId := seq_fw_bodymodule.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
