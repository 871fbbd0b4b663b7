-- Deletes a worker's function records; E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_function_log(p_worker_id IN NUMBER, p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_function_log WHERE worker_id = p_worker_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
