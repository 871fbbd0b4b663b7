-- Changes a row of fw_serbodypersset; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_serbodypersset(
  p_srvbodypers_id IN NUMBER,
  p_srvbodypers_name IN VARCHAR2,
  p_father IN NUMBER,
  p_compid IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_serbodypersset SET srvbodypers_name = p_srvbodypers_name, father = p_father, compid = p_compid
   WHERE srvbodypers_id = p_srvbodypers_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
