-- Writes a website log entry (p_wktype 1 staff, 2 member).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wz_log(
  p_wkid IN NUMBER, p_wktype IN NUMBER, p_worker_ip IN VARCHAR2, p_log_type_id IN NUMBER, p_operate_type_id IN NUMBER,
  p_content_before_operate IN CLOB, p_content_after_operate IN CLOB, p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO wz_log(log_id, wkid, wktype, worker_ip, log_type_id, operate_type_id, content_before_operate, content_after_operate, create_time)
  VALUES (seq_wz_log.nextval, p_wkid, p_wktype, p_worker_ip, p_log_type_id, p_operate_type_id, p_content_before_operate, p_content_after_operate, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
