-- Changes a row of fw_perscreaterule; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_perscreaterule(
  p_percrerule_id IN NUMBER,
  p_percreruletype_id IN NUMBER,
  p_rulename IN VARCHAR2,
  p_rulesql IN VARCHAR2,
  p_grpidfieldname IN VARCHAR2,
  p_cusidfieldname IN VARCHAR2,
  p_isuse IN NUMBER,
  p_place IN NUMBER,
  p_modify_by_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_perscreaterule SET percreruletype_id = p_percreruletype_id, rulename = p_rulename, rulesql = p_rulesql, grpidfieldname = p_grpidfieldname, cusidfieldname = p_cusidfieldname, isuse = p_isuse, place = p_place, modify_by_id = p_modify_by_id, modify_time = sysdate
   WHERE percrerule_id = p_percrerule_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
