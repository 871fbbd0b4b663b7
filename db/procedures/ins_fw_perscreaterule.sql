-- Adds a row to fw_perscreaterule.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_perscreaterule(
  p_percreruletype_id IN NUMBER,
  p_rulename IN VARCHAR2,
  p_rulesql IN VARCHAR2,
  p_grpidfieldname IN VARCHAR2,
  p_cusidfieldname IN VARCHAR2,
  p_isuse IN NUMBER,
  p_create_by_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_perscreaterule(percrerule_id, percreruletype_id, rulename, rulesql, grpidfieldname, cusidfieldname, isuse, create_by_id, create_time)
  VALUES (seq_fw_perscreaterule.nextval, p_percreruletype_id, p_rulename, p_rulesql, p_grpidfieldname, p_cusidfieldname, p_isuse, p_create_by_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
