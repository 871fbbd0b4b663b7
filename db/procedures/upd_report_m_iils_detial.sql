-- Changes a row of report_m_iils_detial; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_report_m_iils_detial(
  p_report_m_iils_detial_id IN NUMBER,
  p_detial_name IN VARCHAR2,
  p_report_m_iils_id IN NUMBER,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE report_m_iils_detial SET detial_name = p_detial_name, report_m_iils_id = p_report_m_iils_id, place = p_place
   WHERE report_m_iils_detial_id = p_report_m_iils_detial_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
