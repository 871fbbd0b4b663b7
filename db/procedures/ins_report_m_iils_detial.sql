-- Adds a row to report_m_iils_detial.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_report_m_iils_detial(
  p_detial_name IN VARCHAR2,
  p_report_m_iils_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO report_m_iils_detial(report_m_iils_detial_id, detial_name, report_m_iils_id, place)
  VALUES (seq_report_m_iils_detial.nextval, p_detial_name, p_report_m_iils_id, seq_report_m_iils_detial.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
