-- Takes a check-in back; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tj_check_in(
  p_tj_check_in_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM tj_check_in WHERE tj_check_in_id = p_tj_check_in_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
