-- Adds a row to kh_city; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_kh_city(
  p_city_code IN VARCHAR2,
  p_city_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_city WHERE city_name = p_city_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO kh_city(city_id, city_code, city_name, memo, "key", is_defalt_show, pym)
  VALUES (seq_kh_city.nextval, p_city_code, p_city_name, p_memo, p_key, p_is_defalt_show, f_pym(p_city_name));
  p_flag := '0';
END;
$$
DELIMITER ;
