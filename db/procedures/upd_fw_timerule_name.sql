-- Changes a row of fw_timerule_name; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_timerule_name(
  p_timerule_name_id IN NUMBER,
  p_timetype_id IN NUMBER,
  p_timerule_name IN VARCHAR2,
  p_startdate IN DATE,
  p_enddate IN DATE,
  p_isbelate IN NUMBER,
  p_belatedays IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_timerule_name SET timetype_id = p_timetype_id, timerule_name = p_timerule_name, startdate = p_startdate, enddate = p_enddate, isbelate = p_isbelate, belatedays = p_belatedays
   WHERE timerule_name_id = p_timerule_name_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
