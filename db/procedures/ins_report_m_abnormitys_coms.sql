-- Adds a row to report_m_abnormitys_coms.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_report_m_abnormitys_coms(
  p_report_m_abnormitys_id IN NUMBER,
  p_com_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO report_m_abnormitys_coms(m_abnormitys_coms_id, report_m_abnormitys_id, com_id)
  VALUES (seq_report_m_abnormitys_coms.nextval, p_report_m_abnormitys_id, p_com_id);
  p_flag := '0';
END;
$$
DELIMITER ;
