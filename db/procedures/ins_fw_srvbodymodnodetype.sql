-- Adds a row to fw_srvbodymodnodetype.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_srvbodymodnodetype(
  p_srvbodymodnodetype_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_srvbodymodnodetype(srvbodymodnodetype_id, srvbodymodnodetype_name)
  VALUES (seq_fw_srvbodymodnodetype.nextval, p_srvbodymodnodetype_name);
  p_flag := '0';
END;
$$
DELIMITER ;
