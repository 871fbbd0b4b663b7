-- Adds a hospital with its logo and picture; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_kh_hospital(
  p_area_id IN NUMBER,
  p_hospital_code IN VARCHAR2,
  p_hospital_name IN VARCHAR2,
  p_logo IN BLOB,
  p_hopital_picture IN BLOB,
  p_address IN VARCHAR2,
  p_tjphone IN VARCHAR2,
  p_zjphone IN VARCHAR2,
  p_healphone IN VARCHAR2,
  p_fax IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_hospital WHERE hospital_name = p_hospital_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO kh_hospital(hospital_id, area_id, hospital_code, hospital_name, pym, logo, hopital_picture, address, tjphone, zjphone, healphone, fax, memo)
  VALUES (seq_kh_hospital.nextval, p_area_id, p_hospital_code, p_hospital_name, f_pym(p_hospital_name), p_logo, p_hopital_picture, p_address, p_tjphone, p_zjphone, p_healphone, p_fax, p_memo);
  p_flag := '0';
END;
$$
DELIMITER ;
