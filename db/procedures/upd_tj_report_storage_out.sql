-- Hands a stored report out to its collector (state 3); E0002 when the row is missing, E0702 when the report is not in storage.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_report_storage_out(
  p_storage_id IN NUMBER,
  p_out_oper IN VARCHAR2,
  p_out_name IN VARCHAR2,
  p_out_time IN DATE,
  p_get_name IN VARCHAR2,
  p_get_phone IN VARCHAR2,
  p_get_code IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_state NUMBER(10);
BEGIN
  SELECT max(report_state) INTO v_state FROM tj_report_storage WHERE storage_id = p_storage_id;
  IF v_state IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  IF v_state <> 1 THEN
    p_flag := 'E0702';
    RETURN;
  END IF;
  UPDATE tj_report_storage SET report_state = 3, out_oper = p_out_oper, out_name = p_out_name, out_time = p_out_time,
         get_name = p_get_name, get_phone = p_get_phone, get_code = p_get_code
   WHERE storage_id = p_storage_id;
  p_flag := '0';
END;
$$
DELIMITER ;
