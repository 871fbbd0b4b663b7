-- Changes a row of fw_percretimerule_name; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_percretimerule_name(
  p_cretime_name_id IN NUMBER,
  p_percrerule_id IN NUMBER,
  p_timerule_nameid IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_percretimerule_name SET percrerule_id = p_percrerule_id, timerule_nameid = p_timerule_nameid
   WHERE cretime_name_id = p_cretime_name_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
