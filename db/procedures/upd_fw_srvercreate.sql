-- Changes a row of fw_srvercreate; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_srvercreate(
  p_sercreate_id IN NUMBER,
  p_sercreate_name IN VARCHAR2,
  p_place IN NUMBER,
  p_isdel IN NUMBER,
  p_memo IN VARCHAR2,
  p_isuse IN NUMBER,
  p_modify_by_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_srvercreate SET sercreate_name = p_sercreate_name, place = p_place, isdel = p_isdel, memo = p_memo, isuse = p_isuse, modify_by_id = p_modify_by_id, modify_time = sysdate
   WHERE sercreate_id = p_sercreate_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
