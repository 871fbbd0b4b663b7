-- Adds a row to fw_serbodypersset.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_serbodypersset(
  p_srvbodypers_name IN VARCHAR2,
  p_father IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_serbodypersset(srvbodypers_id, srvbodypers_name, father)
  VALUES (seq_fw_serbodypersset.nextval, p_srvbodypers_name, p_father);
  p_flag := '0';
END;
$$
DELIMITER ;
