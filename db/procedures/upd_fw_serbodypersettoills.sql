-- Changes a row of fw_serbodypersettoills; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_serbodypersettoills(
  p_auto_id IN NUMBER,
  p_srvbodypers_id IN NUMBER,
  p_ill_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_serbodypersettoills SET srvbodypers_id = p_srvbodypers_id, ill_id = p_ill_id
   WHERE auto_id = p_auto_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
