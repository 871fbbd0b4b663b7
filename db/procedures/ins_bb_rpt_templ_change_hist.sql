-- Adds a change-history entry of a template.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_bb_rpt_templ_change_hist(
  p_report_templ_id IN NUMBER,
  p_report_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO bb_rpt_templ_change_hist(report_temp_change_id, report_templ_id, report_id, create_by, use_state_id, memo, place, create_time)
  VALUES (seq_bb_rpt_templ_change_hist.nextval, p_report_templ_id, p_report_id, p_create_by, p_use_state_id, p_memo, seq_bb_rpt_templ_change_hist.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
