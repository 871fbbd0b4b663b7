-- Adds a row to fw_pertosrvbody.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_pertosrvbody(
  p_percrerule_id IN NUMBER,
  p_body_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_pertosrvbody(pertosrvbody_id, percrerule_id, body_id, isdefault, isuse)
  VALUES (seq_fw_pertosrvbody.nextval, p_percrerule_id, p_body_id, p_isdefault, p_isuse);
  p_flag := '0';
END;
$$
DELIMITER ;
