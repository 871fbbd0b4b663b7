-- Adds a row to report_m_abnormitys_detail.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_report_m_abnormitys_detail(
  p_abnormitys_detail_ksname_id IN NUMBER,
  p_report_m_abnormitys_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO report_m_abnormitys_detail(m_abnormitys_detail_id, abnormitys_detail_ksname_id, report_m_abnormitys_id, place)
  VALUES (seq_report_m_abnormitys_detail.nextval, p_abnormitys_detail_ksname_id, p_report_m_abnormitys_id, seq_report_m_abnormitys_detail.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
