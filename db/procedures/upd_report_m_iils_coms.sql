-- Changes a row of report_m_iils_coms; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_report_m_iils_coms(
  p_report_m_iils_coms_id IN NUMBER,
  p_report_m_iils_id IN NUMBER,
  p_com_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE report_m_iils_coms SET report_m_iils_id = p_report_m_iils_id, com_id = p_com_id
   WHERE report_m_iils_coms_id = p_report_m_iils_coms_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
