-- Adds a row to fw_percretimerule_name.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_percretimerule_name(
  p_percrerule_id IN NUMBER,
  p_timerule_nameid IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_percretimerule_name(cretime_name_id, percrerule_id, timerule_nameid)
  VALUES (seq_fw_percretimerule_name.nextval, p_percrerule_id, p_timerule_nameid);
  p_flag := '0';
END;
$$
DELIMITER ;
