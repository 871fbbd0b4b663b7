-- Adds a row to fw_grouptype.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_grouptype(
  p_grouptype_name IN VARCHAR2,
  p_isshow IN NUMBER,
  p_isdel IN NUMBER,
  p_use_flag IN NUMBER,
  p_create_by_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_grouptype(grouptype_id, grouptype_name, isshow, isdel, use_flag, create_by_id, create_time)
  VALUES (seq_fw_grouptype.nextval, p_grouptype_name, p_isshow, p_isdel, p_use_flag, p_create_by_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
