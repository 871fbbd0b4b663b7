-- Deletes a row of kh_area, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_kh_area(
  p_area_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM kh_area WHERE area_id = p_area_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
