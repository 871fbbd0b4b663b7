-- Takes a finish confirmation back; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tj_finish_confirm(
  p_tj_finish_confirm_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM tj_finish_confirm WHERE tj_finish_confirm_id = p_tj_finish_confirm_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
