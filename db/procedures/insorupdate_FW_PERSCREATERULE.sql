-- Saves a service body's per-person creation rule (linked through fw_pertosrvbody): changes the linked rule,
-- or adds one and links it; p_flags is kept in the rule's flag column.
DELIMITER $$
CREATE OR REPLACE PROCEDURE insorupdate_FW_PERSCREATERULE(
  p_serBody_ID IN NUMBER,
  p_RULENAME IN VARCHAR2,
  p_RULESQL IN VARCHAR2,
  p_GRPIDFIELDNAME IN VARCHAR2,
  p_CUSIDFIELDNAME IN VARCHAR2,
  p_CREATE_BY_ID IN NUMBER,
  p_MODIFY_BY_ID IN NUMBER,
  p_flags IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
BEGIN
  SELECT max(percrerule_id) INTO v_id FROM fw_pertosrvbody WHERE body_id = p_serBody_ID;
  IF v_id IS NULL THEN
    v_id := seq_fw_perscreaterule.nextval;
    INSERT INTO fw_perscreaterule(percrerule_id, rulename, rulesql, grpidfieldname, cusidfieldname, isuse, create_by_id, create_time, place, pym, flag)
    VALUES (v_id, p_RULENAME, p_RULESQL, p_GRPIDFIELDNAME, p_CUSIDFIELDNAME, 1, p_CREATE_BY_ID, sysdate, v_id, f_pym(p_RULENAME), p_flags);
    INSERT INTO fw_pertosrvbody(pertosrvbody_id, percrerule_id, body_id, isdefault, isuse) VALUES (seq_fw_pertosrvbody.nextval, v_id, p_serBody_ID, 1, 1);
  ELSE
    UPDATE fw_perscreaterule SET rulename = p_RULENAME, rulesql = p_RULESQL, grpidfieldname = p_GRPIDFIELDNAME, cusidfieldname = p_CUSIDFIELDNAME,
           modify_by_id = p_MODIFY_BY_ID, modify_time = sysdate, pym = f_pym(p_RULENAME), flag = p_flags
     WHERE percrerule_id = v_id;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
