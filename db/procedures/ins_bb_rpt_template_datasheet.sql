-- Adds a link of a template to a data sheet.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_bb_rpt_template_datasheet(
  p_report_templ_id IN NUMBER,
  p_datasheet_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_temp_sheet_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO bb_rpt_template_datasheet(temp_sheet_id, report_templ_id, datasheet_id, create_by, use_state_id, memo, place, create_time)
  VALUES (seq_bb_rpt_template_datasheet.nextval, p_report_templ_id, p_datasheet_id, p_create_by, p_use_state_id, p_memo, seq_bb_rpt_template_datasheet.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
