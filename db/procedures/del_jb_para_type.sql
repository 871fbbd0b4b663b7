-- Deletes a parameter type; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_para_type(
  p_parameter_type_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_para_type WHERE parameter_type_id = p_parameter_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
