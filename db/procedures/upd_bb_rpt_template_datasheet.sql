-- Changes a link of a template to a data sheet; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_bb_rpt_template_datasheet(
  p_report_templ_id IN NUMBER,
  p_datasheet_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_modify_time IN DATE,
  p_temp_sheet_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE bb_rpt_template_datasheet SET report_templ_id = p_report_templ_id,
         datasheet_id = p_datasheet_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         memo = p_memo,
         place = p_place,
         modify_time = p_modify_time
   WHERE temp_sheet_id = p_temp_sheet_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
