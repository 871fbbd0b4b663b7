-- Deletes the results linked to a worker's summary (a save replaces them all, so a summary with none is no fault); E0003 when one may not be deleted, E0002 when the summary is not there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_xm_wk_summary_reslut(
  p_worker_id IN NUMBER,
  p_worker_ks_summary_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_wk_summary WHERE wk_summary_id = p_worker_ks_summary_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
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
