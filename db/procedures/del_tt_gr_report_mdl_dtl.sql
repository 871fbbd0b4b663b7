-- Deletes a row of tt_gr_report_mdl_dtl, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tt_gr_report_mdl_dtl(
  p_gr_report_mdl_dtl_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM tt_gr_report_mdl_dtl WHERE gr_report_mdl_dtl_id = p_gr_report_mdl_dtl_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
