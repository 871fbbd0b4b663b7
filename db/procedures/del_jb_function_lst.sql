-- Deletes a function; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_function_lst(
  p_function_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_function_lst WHERE function_id = p_function_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
