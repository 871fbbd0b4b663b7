-- Turns an error code into its message and logs it against the worker.
DELIMITER $$
CREATE OR REPLACE PROCEDURE c_error_get_string_and_ins_log(p_error_code IN VARCHAR2, p_error_String OUT VARCHAR2, p_worker_id IN NUMBER)
AS
  v_id NUMBER(10);
BEGIN
  SELECT max(error_id), max(error_content) INTO v_id, p_error_String FROM jb_error_lst WHERE error_code = p_error_code;
  IF p_error_String IS NULL THEN
    p_error_String := p_error_code;
  END IF;
  INSERT INTO jb_error_log(error_log_id, error_id, worker_id, create_time)
  VALUES (seq_jb_error_log.nextval, v_id, p_worker_id, sysdate);
END;
$$
DELIMITER ;
