-- Changes a row of report_setting_type; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_report_setting_type(
  p_report_setting_type_id IN NUMBER,
  p_setting_type_name IN VARCHAR2,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM report_setting_type WHERE setting_type_name = p_setting_type_name AND report_setting_type_id <> p_report_setting_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE report_setting_type SET setting_type_name = p_setting_type_name, place = p_place
   WHERE report_setting_type_id = p_report_setting_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
