-- Removes all roles of a worker group.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_wk_group_role(p_group_id IN NUMBER, p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_wk_group_role WHERE group_id = p_group_id;
  p_flag := '0';
END;
$$
DELIMITER ;
