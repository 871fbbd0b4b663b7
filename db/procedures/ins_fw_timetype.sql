-- Adds a row to fw_timetype.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_timetype(
  p_timetype_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_timetype(timetype_id, timetype_name)
  VALUES (seq_fw_timetype.nextval, p_timetype_name);
  p_flag := '0';
END;
$$
DELIMITER ;
