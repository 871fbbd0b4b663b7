-- Deletes an error type; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_error_type_lst(
  p_error_type_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_error_type_lst WHERE error_type_id = p_error_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
