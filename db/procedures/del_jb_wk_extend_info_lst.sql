-- Deletes a worker extension item; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_wk_extend_info_lst(
  p_worker_extend_info_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_wk_extend_info_lst WHERE worker_extend_info_id = p_worker_extend_info_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
