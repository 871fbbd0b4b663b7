-- Deletes a role; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_wk_role_lst(
  p_role_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_wk_role_lst WHERE role_id = p_role_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
