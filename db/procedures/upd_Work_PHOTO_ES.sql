-- Stores a worker's e-signature picture; E0002 when the worker is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_Work_PHOTO_ES(p_worker_id IN NUMBER, p_worker_es IN BLOB, p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE jb_worker_lst SET worker_es = p_worker_es WHERE worker_id = p_worker_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
