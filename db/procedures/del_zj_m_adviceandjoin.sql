-- Deletes a joined main-check rule with its items; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_zj_m_adviceAndJoin(
  p_joinmaincheck_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM zj_joinmaincheck_detail WHERE joinmaincheck_id = p_joinmaincheck_id;
  DELETE FROM zj_joinmaincheck WHERE joinmaincheck_id = p_joinmaincheck_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
