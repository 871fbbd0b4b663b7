-- Adds a system parameter maintenance record.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_sys_para_mai_log(
  p_sys_para_id IN NUMBER,
  p_developer_id IN NUMBER,
  p_para_record_data IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO jb_sys_para_mai_log(sys_para_mai_id, sys_para_id, developer_id, para_record_data, create_time)
  VALUES (seq_jb_sys_para_mai_log.nextval, p_sys_para_id, p_developer_id, p_para_record_data, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
