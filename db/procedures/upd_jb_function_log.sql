-- Changes a worker's function record; E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_function_log(p_worker_id IN NUMBER, p_function_id IN NUMBER, p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE jb_function_log SET function_id = p_function_id, create_time = sysdate WHERE worker_id = p_worker_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
