-- Removes all functions of a role.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_worker_role_function(p_role_id IN NUMBER, p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_worker_role_function WHERE role_id = p_role_id;
  p_flag := '0';
END;
$$
DELIMITER ;
