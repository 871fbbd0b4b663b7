-- Changes a hospital with its logo and picture; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_kh_hospital(
  p_area_id IN NUMBER,
  p_Hospital_id IN NUMBER,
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
  SELECT count(*) INTO n FROM kh_hospital WHERE hospital_name = p_hospital_name AND hospital_id <> p_Hospital_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE kh_hospital SET area_id = p_area_id, hospital_code = p_hospital_code, hospital_name = p_hospital_name, pym = f_pym(p_hospital_name),
         logo = p_logo, hopital_picture = p_hopital_picture, address = p_address, tjphone = p_tjphone, zjphone = p_zjphone,
         healphone = p_healphone, fax = p_fax, memo = p_memo
   WHERE hospital_id = p_Hospital_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
