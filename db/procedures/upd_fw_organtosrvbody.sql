-- Changes a row of fw_organtosrvbody; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_organtosrvbody(
  p_organtosrvbody_id IN NUMBER,
  p_worker_id IN NUMBER,
  p_body_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_organtosrvbody SET worker_id = p_worker_id, body_id = p_body_id, isdefault = p_isdefault, isuse = p_isuse
   WHERE organtosrvbody_id = p_organtosrvbody_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
