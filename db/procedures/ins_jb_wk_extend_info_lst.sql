-- Adds a worker extension item.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_wk_extend_info_lst(
  p_worker_id IN NUMBER,
  p_info_type_id IN NUMBER,
  p_info_content IN VARCHAR2,
  p_wor_worker_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO jb_wk_extend_info_lst(worker_extend_info_id, worker_id, info_type_id, info_content, wor_worker_id, create_time)
  VALUES (seq_jb_wk_extend_info_lst.nextval, p_worker_id, p_info_type_id, p_info_content, p_wor_worker_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
