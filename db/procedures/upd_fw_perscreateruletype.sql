-- Changes a row of fw_perscreateruletype; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_perscreateruletype(
  p_percreruletype_id IN NUMBER,
  p_percreruletype_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_perscreateruletype SET percreruletype_name = p_percreruletype_name
   WHERE percreruletype_id = p_percreruletype_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
