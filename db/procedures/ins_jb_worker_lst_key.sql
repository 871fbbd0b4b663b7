-- Adds a worker and returns the new id; E0001 when the login name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_worker_lst_key(
  p_depa_id IN NUMBER, p_group_id IN NUMBER, p_worker_name IN VARCHAR2, p_real_name IN VARCHAR2, p_password IN VARCHAR2,
  p_use_flag IN NUMBER, p_use_key IN VARCHAR2, p_new_id OUT NUMBER, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_worker_lst WHERE upper(worker_name) = upper(p_worker_name);
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  p_new_id := seq_jb_worker_lst.nextval;
  INSERT INTO jb_worker_lst(worker_id, depa_id, group_id, worker_name, real_name, password, use_flag, use_key, create_time)
  VALUES (p_new_id, p_depa_id, p_group_id, p_worker_name, p_real_name, p_password, p_use_flag, p_use_key, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
