-- Adds a row to fw_timerule_name.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_timerule_name(
  p_timetype_id IN NUMBER,
  p_timerule_name IN VARCHAR2,
  p_startdate IN DATE,
  p_enddate IN DATE,
  p_isbelate IN NUMBER,
  p_belatedays IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_timerule_name(timerule_name_id, timetype_id, timerule_name, startdate, enddate, isbelate, belatedays)
  VALUES (seq_fw_timerule_name.nextval, p_timetype_id, p_timerule_name, p_startdate, p_enddate, p_isbelate, p_belatedays);
  p_flag := '0';
END;
$$
DELIMITER ;
