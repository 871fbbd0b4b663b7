-- Changes a row of fw_reportcretype; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_reportcretype(
  p_repcretype_id IN NUMBER,
  p_repcretype_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_reportcretype SET repcretype_name = p_repcretype_name
   WHERE repcretype_id = p_repcretype_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
