-- Changes a worker; E0001 when the login name is taken, E0002 when the worker is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_worker_lst_key(
  p_worker_id IN NUMBER, p_depa_id IN NUMBER, p_group_id IN NUMBER, p_worker_name IN VARCHAR2, p_real_name IN VARCHAR2,
  p_password IN VARCHAR2, p_use_flag IN NUMBER, p_use_key IN VARCHAR2, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_worker_lst WHERE upper(worker_name) = upper(p_worker_name) AND worker_id <> p_worker_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_worker_lst SET depa_id = p_depa_id, group_id = p_group_id, worker_name = p_worker_name, real_name = p_real_name,
         password = p_password, use_flag = p_use_flag, use_key = p_use_key
   WHERE worker_id = p_worker_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
