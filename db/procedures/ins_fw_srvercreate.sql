-- Adds a row to fw_srvercreate.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_srvercreate(
  p_sercreate_name IN VARCHAR2,
  p_isdel IN NUMBER,
  p_memo IN VARCHAR2,
  p_isuse IN NUMBER,
  p_create_by_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_srvercreate(sercreate_id, sercreate_name, isdel, memo, isuse, create_by_id, create_time)
  VALUES (seq_fw_srvercreate.nextval, p_sercreate_name, p_isdel, p_memo, p_isuse, p_create_by_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
