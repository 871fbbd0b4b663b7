-- Changes a row of report_m_abnormitys_detail; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_report_m_abnormitys_detail(
  p_m_abnormitys_detail_id IN NUMBER,
  p_abnormitys_detail_ksname_id IN NUMBER,
  p_report_m_abnormitys_id IN NUMBER,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE report_m_abnormitys_detail SET abnormitys_detail_ksname_id = p_abnormitys_detail_ksname_id, report_m_abnormitys_id = p_report_m_abnormitys_id, place = p_place
   WHERE m_abnormitys_detail_id = p_m_abnormitys_detail_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
