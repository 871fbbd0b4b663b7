-- Deletes an advice; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_zj_m_advice_zyb(
  p_m_advice_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM zj_m_advice_zyb WHERE m_advice_id = p_m_advice_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
