-- Adds a city under a province (p_key id, p_memo name, p_provinceplace order); p_flag '1' when the city code is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_kh_city(p_city_code IN VARCHAR2, p_city_name IN VARCHAR2, p_key IN VARCHAR2, p_memo IN VARCHAR2, p_provinceplace IN NUMBER, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_city WHERE city_code = p_city_code;
  IF n > 0 THEN
    p_flag := '1';
    RETURN;
  END IF;
  SELECT count(*) + 1 INTO n FROM kh_city WHERE "key" = p_key;
  INSERT INTO kh_city(city_id, city_code, city_name, "key", memo, provinceplace, palce) VALUES (seq_kh_city.nextval, p_city_code, p_city_name, p_key, p_memo, p_provinceplace, n);
  p_flag := '0';
END;
$$
DELIMITER ;
