-- Deletes a row of report_m_iils; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_report_m_iils(
  p_report_m_iils_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM report_m_iils WHERE report_m_iils_id = p_report_m_iils_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
