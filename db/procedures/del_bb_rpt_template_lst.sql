-- Deletes a report template; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_bb_rpt_template_lst(
  p_report_templ_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM bb_rpt_template_lst WHERE bb_rpt_template_lst.report_templ_id = p_report_templ_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
