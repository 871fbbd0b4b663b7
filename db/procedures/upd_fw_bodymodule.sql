-- Changes a row of fw_bodymodule; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_bodymodule(
  p_body_mod_id IN NUMBER,
  p_srvbodymodnodetype_id IN NUMBER,
  p_modshow IN VARCHAR2,
  p_modbody IN VARCHAR2,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_place IN NUMBER,
  p_modify_by_id IN NUMBER,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_bodymodule SET srvbodymodnodetype_id = p_srvbodymodnodetype_id, modshow = p_modshow, modbody = p_modbody, isdefault = p_isdefault, isuse = p_isuse, place = p_place, modify_by_id = p_modify_by_id, father = p_father, memo = p_memo, modify_time = sysdate
   WHERE body_mod_id = p_body_mod_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
