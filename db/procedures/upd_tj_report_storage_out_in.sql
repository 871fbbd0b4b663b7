-- Cancels the collection of a handed-out report: back in storage (state 1), the canceller kept as out operator; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_report_storage_out_in(
  p_storage_id IN NUMBER,
  p_out_oper IN VARCHAR2,
  p_out_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_report_storage SET report_state = 1, out_oper = p_out_oper, out_name = p_out_name, out_time = NULL,
         get_name = NULL, get_phone = NULL, get_code = NULL
   WHERE storage_id = p_storage_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
