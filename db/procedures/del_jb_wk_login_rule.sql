-- Deletes a group's login rule; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_wk_login_rule(p_group_id IN NUMBER, p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_wk_login_rule WHERE group_id = p_group_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
