-- Adds a district under the city with code p_city_id; p_flag '1' when the district code is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_kh_area(p_city_id IN VARCHAR2, p_area_code IN VARCHAR2, p_area_name IN VARCHAR2, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM fw_kh_area WHERE area_code = p_area_code;
  IF n > 0 THEN
    p_flag := '1';
    RETURN;
  END IF;
  INSERT INTO fw_kh_area(area_id, city_id, area_code, area_name, palce) VALUES (seq_fw_kh_area.nextval, p_city_id, p_area_code, p_area_name, seq_fw_kh_area.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
