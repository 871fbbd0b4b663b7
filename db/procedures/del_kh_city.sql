-- Deletes a row of kh_city, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_kh_city(
  p_city_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM kh_city WHERE city_id = p_city_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
