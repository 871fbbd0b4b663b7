-- Whether a worker has a function through the roles of its group: p_flag 0 yes, 5 no.
DELIMITER $$
CREATE OR REPLACE PROCEDURE is_worker_has_function(p_worker_id IN NUMBER, p_fun_ID IN NUMBER, p_flag OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_worker_lst w
    JOIN jb_wk_group_role g ON g.group_id = w.group_id
    JOIN jb_worker_role_function f ON f.role_id = g.role_id
   WHERE w.worker_id = p_worker_id AND f.function_id = p_fun_ID;
  IF n = 0 THEN
    p_flag := 5;
    RETURN;
  END IF;
  p_flag := 0;
END;
$$
DELIMITER ;
