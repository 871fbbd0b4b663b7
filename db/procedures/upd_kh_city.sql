-- Changes a row of kh_city; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_kh_city(
  p_city_id IN NUMBER,
  p_city_code IN VARCHAR2,
  p_city_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_palce IN NUMBER,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_city WHERE city_name = p_city_name AND city_id <> p_city_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE kh_city SET city_code = p_city_code, city_name = p_city_name, memo = p_memo, palce = p_palce, "key" = p_key, is_defalt_show = p_is_defalt_show, pym = f_pym(p_city_name)
   WHERE city_id = p_city_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
