-- Records a requested report as stored (state 1); E0002 when the request is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_report_storage_in(
  p_storage_id IN NUMBER,
  p_in_batch IN VARCHAR2,
  p_in_time IN DATE,
  p_in_memo IN VARCHAR2,
  p_rec_oper IN VARCHAR2,
  p_rec_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_report_storage SET report_state = 1, in_batch = p_in_batch, in_time = p_in_time, in_memo = p_in_memo,
         rec_oper = p_rec_oper, rec_name = p_rec_name
   WHERE storage_id = p_storage_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
