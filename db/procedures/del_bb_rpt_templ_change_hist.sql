-- Deletes a change-history entry of a template; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_bb_rpt_templ_change_hist(
  p_report_temp_change_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM bb_rpt_templ_change_hist WHERE bb_rpt_templ_change_hist.report_temp_change_id = p_report_temp_change_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
