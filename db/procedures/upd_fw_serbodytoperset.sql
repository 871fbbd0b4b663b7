-- Changes a row of fw_serbodytoperset; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_serbodytoperset(
  p_auto_id IN NUMBER,
  p_body_id IN NUMBER,
  p_srvbodypers_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_serbodytoperset SET body_id = p_body_id, srvbodypers_id = p_srvbodypers_id
   WHERE auto_id = p_auto_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
