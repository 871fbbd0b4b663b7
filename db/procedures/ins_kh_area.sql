-- Adds a row to kh_area; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_kh_area(
  p_city_id IN NUMBER,
  p_area_code IN VARCHAR2,
  p_area_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_area WHERE area_name = p_area_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO kh_area(area_id, city_id, area_code, area_name, memo, "key", is_defalt_show, pym)
  VALUES (seq_kh_area.nextval, p_city_id, p_area_code, p_area_name, p_memo, p_key, p_is_defalt_show, f_pym(p_area_name));
  p_flag := '0';
END;
$$
DELIMITER ;
