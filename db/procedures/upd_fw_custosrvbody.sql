-- Changes a row of fw_custosrvbody; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_custosrvbody(
  p_custosrvbody_id IN NUMBER,
  p_cid IN NUMBER,
  p_body_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_custosrvbody SET cid = p_cid, body_id = p_body_id, isdefault = p_isdefault, isuse = p_isuse
   WHERE custosrvbody_id = p_custosrvbody_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
