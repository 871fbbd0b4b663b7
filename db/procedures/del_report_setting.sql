-- Deletes a row of report_setting; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_report_setting(
  p_report_setting_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM report_setting WHERE report_setting_id = p_report_setting_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
