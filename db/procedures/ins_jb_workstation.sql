-- Saves a worker's dashboard settings (one row a worker: a second save replaces the first).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_workstation(p_worker_id IN NUMBER, p_worksetroles IN VARCHAR2, p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_workstation WHERE worker_id = p_worker_id;
  INSERT INTO jb_workstation(worker_id, worksetroles) VALUES (p_worker_id, p_worksetroles);
  p_flag := '0';
END;
$$
DELIMITER ;
