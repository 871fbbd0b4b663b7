-- Changes a row of report_setting; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_report_setting(
  p_report_setting_id IN NUMBER,
  p_title IN VARCHAR2,
  p_value IN VARCHAR2,
  p_place IN NUMBER,
  p_report_setting_type_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE report_setting SET title = p_title, value = p_value, place = p_place, report_setting_type_id = p_report_setting_type_id
   WHERE report_setting_id = p_report_setting_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
