-- Deletes a row of tt_gr_report_mdl, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tt_gr_report_mdl(
  p_gr_report_mdl_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM tt_gr_report_mdl WHERE gr_report_mdl_id = p_gr_report_mdl_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
