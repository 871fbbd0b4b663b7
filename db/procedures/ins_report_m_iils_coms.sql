-- Adds a row to report_m_iils_coms.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_report_m_iils_coms(
  p_report_m_iils_id IN NUMBER,
  p_com_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO report_m_iils_coms(report_m_iils_coms_id, report_m_iils_id, com_id)
  VALUES (seq_report_m_iils_coms.nextval, p_report_m_iils_id, p_com_id);
  p_flag := '0';
END;
$$
DELIMITER ;
