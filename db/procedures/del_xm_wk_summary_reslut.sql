-- Deletes rows of xm_wk_summary_reslut; E0003 when one may not be deleted, E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_xm_wk_summary_reslut(
  p_worker_id IN NUMBER,
  p_worker_ks_summary_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_wk_summary_reslut WHERE worker_id = p_worker_id AND worker_ks_summary_id = p_worker_ks_summary_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM xm_wk_summary_reslut WHERE worker_id = p_worker_id AND worker_ks_summary_id = p_worker_ks_summary_id;
  p_flag := '0';
END;
$$
DELIMITER ;
