-- Writes an operator log entry.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_log(
  p_operate_type_id IN NUMBER,
  p_log_type_id IN NUMBER,
  p_worker_id IN NUMBER,
  p_wks_id IN NUMBER,
  p_worker_name IN VARCHAR2,
  p_worker_ip IN VARCHAR2,
  p_content_before_operate IN CLOB,
  p_content_after_operate IN CLOB,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO jb_log(log_id, operate_type_id, log_type_id, worker_id, wks_id, worker_name, worker_ip, content_before_operate, content_after_operate, create_time)
  VALUES (seq_jb_log.nextval, p_operate_type_id, p_log_type_id, p_worker_id, p_wks_id, p_worker_name, p_worker_ip, p_content_before_operate, p_content_after_operate, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
