-- The name of the doctor (worker) with the given id.
DELIMITER $$
CREATE OR REPLACE FUNCTION getdocname(p_worker_id NUMBER) RETURN VARCHAR2
AS
  v_name VARCHAR2(100);
BEGIN
  SELECT max(real_name) INTO v_name FROM jb_worker_lst WHERE worker_id = p_worker_id;
  RETURN v_name;
END;
$$
DELIMITER ;
