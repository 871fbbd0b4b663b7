-- Deletes an academic subject; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_academic_subject_lst(
  p_discipline_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_academic_subject_lst WHERE discipline_id = p_discipline_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
