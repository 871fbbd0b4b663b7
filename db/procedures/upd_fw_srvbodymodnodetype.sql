-- Changes a row of fw_srvbodymodnodetype; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_srvbodymodnodetype(
  p_srvbodymodnodetype_id IN NUMBER,
  p_srvbodymodnodetype_name IN VARCHAR2,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_srvbodymodnodetype SET srvbodymodnodetype_name = p_srvbodymodnodetype_name, place = p_place
   WHERE srvbodymodnodetype_id = p_srvbodymodnodetype_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
