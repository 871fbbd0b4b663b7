-- Adds a row to fw_perscreateruletype.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_perscreateruletype(
  p_percreruletype_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_perscreateruletype(percreruletype_id, percreruletype_name)
  VALUES (seq_fw_perscreateruletype.nextval, p_percreruletype_name);
  p_flag := '0';
END;
$$
DELIMITER ;
