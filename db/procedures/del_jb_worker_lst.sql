-- Deletes a worker; E0002 when missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_worker_lst(p_worker_id IN NUMBER, p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_worker_lst WHERE worker_id = p_worker_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
