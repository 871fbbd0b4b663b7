-- Changes a worker extension item; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_wk_extend_info_lst(
  p_worker_extend_info_id IN NUMBER,
  p_worker_id IN NUMBER,
  p_info_type_id IN NUMBER,
  p_info_content IN VARCHAR2,
  p_wor_worker_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE jb_wk_extend_info_lst SET worker_id = p_worker_id, info_type_id = p_info_type_id, info_content = p_info_content, wor_worker_id = p_wor_worker_id
   WHERE worker_extend_info_id = p_worker_extend_info_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
