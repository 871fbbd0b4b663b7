-- Changes a row of fw_grouptype; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_grouptype(
  p_grouptype_id IN NUMBER,
  p_grouptype_name IN VARCHAR2,
  p_isshow IN NUMBER,
  p_place IN NUMBER,
  p_isdel IN NUMBER,
  p_use_flag IN NUMBER,
  p_modify_by_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_grouptype SET grouptype_name = p_grouptype_name, isshow = p_isshow, place = p_place, isdel = p_isdel, use_flag = p_use_flag, modify_by_id = p_modify_by_id, modify_time = sysdate
   WHERE grouptype_id = p_grouptype_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
