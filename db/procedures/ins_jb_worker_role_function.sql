-- Gives a role a function; E0001 when it has it already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_worker_role_function(p_role_id IN NUMBER, p_function_id IN NUMBER, p_use_flag IN NUMBER, p_worker_id IN NUMBER, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_worker_role_function WHERE role_id = p_role_id AND function_id = p_function_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_worker_role_function(role_id, function_id, use_flag, worker_id, create_time) VALUES (p_role_id, p_function_id, p_use_flag, p_worker_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
