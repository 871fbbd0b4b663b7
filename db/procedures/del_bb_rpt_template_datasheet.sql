-- Deletes a link of a template to a data sheet; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_bb_rpt_template_datasheet(
  p_temp_sheet_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM bb_rpt_template_datasheet WHERE bb_rpt_template_datasheet.temp_sheet_id = p_temp_sheet_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
