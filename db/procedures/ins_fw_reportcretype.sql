-- Adds a row to fw_reportcretype.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_reportcretype(
  p_repcretype_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_reportcretype(repcretype_id, repcretype_name)
  VALUES (seq_fw_reportcretype.nextval, p_repcretype_name);
  p_flag := '0';
END;
$$
DELIMITER ;
