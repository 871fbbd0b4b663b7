-- Adds a row to fw_organtosrvbody.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_organtosrvbody(
  p_worker_id IN NUMBER,
  p_body_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_organtosrvbody(organtosrvbody_id, worker_id, body_id, isdefault, isuse)
  VALUES (seq_fw_organtosrvbody.nextval, p_worker_id, p_body_id, p_isdefault, p_isuse);
  p_flag := '0';
END;
$$
DELIMITER ;
