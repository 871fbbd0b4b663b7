-- Deletes a row of report_m_abnormitys_coms; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_report_m_abnormitys_coms(
  p_m_abnormitys_coms_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM report_m_abnormitys_coms WHERE m_abnormitys_coms_id = p_m_abnormitys_coms_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
