-- Deletes the result links of a department summary (none there is no error).
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_xm_summary_result(
  p_m_ks_summary_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM xm_summary_result WHERE m_ks_summary_id = p_m_ks_summary_id;
  p_flag := '0';
END;
$$
DELIMITER ;
