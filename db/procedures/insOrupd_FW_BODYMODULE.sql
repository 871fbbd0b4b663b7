-- Saves a service body's module (linked through fw_bodytobodymod): changes the linked module, or adds one and links it.
DELIMITER $$
CREATE OR REPLACE PROCEDURE insOrupd_FW_BODYMODULE(
  p_srvBody_Id IN NUMBER,
  p_srvbodymodnodetype_id IN NUMBER,
  p_modshow IN VARCHAR2,
  p_modbody IN VARCHAR2,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_create_by_id IN NUMBER,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
BEGIN
  SELECT max(body_mod_id) INTO v_id FROM fw_bodytobodymod WHERE body_id = p_srvBody_Id;
  IF v_id IS NULL THEN
    v_id := seq_fw_bodymodule.nextval;
    INSERT INTO fw_bodymodule(body_mod_id, srvbodymodnodetype_id, modshow, modbody, isdefault, isuse, create_by_id, father, memo, place, create_time)
    VALUES (v_id, p_srvbodymodnodetype_id, p_modshow, p_modbody, p_isdefault, p_isuse, p_create_by_id, p_father, p_memo, v_id, sysdate);
    INSERT INTO fw_bodytobodymod(bodytobodymod_id, body_id, body_mod_id, isdefault, isuse) VALUES (seq_fw_bodytobodymod.nextval, p_srvBody_Id, v_id, p_isdefault, p_isuse);
  ELSE
    UPDATE fw_bodymodule SET srvbodymodnodetype_id = p_srvbodymodnodetype_id, modshow = p_modshow, modbody = p_modbody, isdefault = p_isdefault,
           isuse = p_isuse, father = p_father, memo = p_memo, modify_by_id = p_create_by_id, modify_time = sysdate
     WHERE body_mod_id = v_id;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
