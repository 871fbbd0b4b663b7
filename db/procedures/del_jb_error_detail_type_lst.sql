-- Deletes an error detail type (pym given); E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_error_detail_type_lst(
  p_error_detail_type_id IN NUMBER,
  p_flag OUT NUMBER)
AS
BEGIN
  DELETE FROM jb_error_detail_type WHERE error_detail_type_id = p_error_detail_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 1;
    RETURN;
  END IF;
  p_flag := 0;
END;
$$
DELIMITER ;
