-- Deletes a specialty; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_specialty_lst(
  p_specialty_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_specialty_lst WHERE specialty_id = p_specialty_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
