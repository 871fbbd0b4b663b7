-- Adds a row to report_setting_type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_report_setting_type(
  p_setting_type_name IN VARCHAR2,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM report_setting_type WHERE setting_type_name = p_setting_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO report_setting_type(report_setting_type_id, setting_type_name, place)
  VALUES (seq_report_setting_type.nextval, p_setting_type_name, p_place);
  p_flag := '0';
END;
$$
DELIMITER ;
