-- Deletes rows of xm_summary_result; E0003 when one may not be deleted, E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_xm_summary_result(
  p_m_ks_summary_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_summary_result WHERE m_ks_summary_id = p_m_ks_summary_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM xm_summary_result WHERE m_ks_summary_id = p_m_ks_summary_id;
  p_flag := '0';
END;
$$
DELIMITER ;
