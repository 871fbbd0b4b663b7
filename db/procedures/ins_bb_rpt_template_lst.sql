-- Adds a report template; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_bb_rpt_template_lst(
  p_report_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_report_templ_name IN VARCHAR2,
  p_url IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM bb_rpt_template_lst WHERE report_templ_name = p_report_templ_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO bb_rpt_template_lst(report_templ_id, report_id, create_by, use_state_id, report_templ_name, url, memo, place, create_time)
  VALUES (seq_bb_rpt_template_lst.nextval, p_report_id, p_create_by, p_use_state_id, p_report_templ_name, p_url, p_memo, seq_bb_rpt_template_lst.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
