-- Deletes a row of zj_m_diagnose; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_zj_m_diagnose(
  p_m_diagnose_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM zj_m_diagnose WHERE m_diagnose_id = p_m_diagnose_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
