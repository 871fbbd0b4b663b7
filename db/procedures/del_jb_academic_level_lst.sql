-- Deletes an academic level; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_academic_level_lst(
  p_academic_level_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_academic_level_lst WHERE academic_level_id = p_academic_level_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
