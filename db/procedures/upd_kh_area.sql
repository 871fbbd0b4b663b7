-- Changes a row of kh_area; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_kh_area(
  p_area_id IN NUMBER,
  p_city_id IN NUMBER,
  p_area_code IN VARCHAR2,
  p_area_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_palce IN NUMBER,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_area WHERE area_name = p_area_name AND area_id <> p_area_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE kh_area SET city_id = p_city_id, area_code = p_area_code, area_name = p_area_name, memo = p_memo, palce = p_palce, "key" = p_key, is_defalt_show = p_is_defalt_show, pym = f_pym(p_area_name)
   WHERE area_id = p_area_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
