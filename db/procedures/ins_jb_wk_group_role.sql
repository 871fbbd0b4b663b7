-- Gives a worker group a role; E0001 when it has it already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_wk_group_role(p_group_id IN NUMBER, p_role_id IN NUMBER, p_worker_id IN NUMBER, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_wk_group_role WHERE group_id = p_group_id AND role_id = p_role_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_wk_group_role(group_id, role_id, worker_id, create_time) VALUES (p_group_id, p_role_id, p_worker_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
