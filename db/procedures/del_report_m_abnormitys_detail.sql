-- Deletes a row of report_m_abnormitys_detail; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_report_m_abnormitys_detail(
  p_m_abnormitys_detail_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM report_m_abnormitys_detail WHERE m_abnormitys_detail_id = p_m_abnormitys_detail_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
