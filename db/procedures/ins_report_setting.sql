-- Adds a row to report_setting.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_report_setting(
  p_title IN VARCHAR2,
  p_value IN VARCHAR2,
  p_report_setting_type_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO report_setting(report_setting_id, title, value, report_setting_type_id, place)
  VALUES (seq_report_setting.nextval, p_title, p_value, p_report_setting_type_id, seq_report_setting.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
