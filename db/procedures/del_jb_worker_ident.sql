-- Deletes a worker's identity details; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_worker_ident(p_worker_id IN NUMBER, p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_worker_ident WHERE worker_id = p_worker_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
