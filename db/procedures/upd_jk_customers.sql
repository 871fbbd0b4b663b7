-- Changes a health-service customer; E0001 when the code is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jk_customers(
  p_cus_id IN NUMBER, p_per_sortcls_id IN NUMBER, p_sex_id IN NUMBER, p_cus_type_id IN NUMBER, p_cus_code IN VARCHAR2, p_cus_name IN VARCHAR2,
  p_birthday IN DATE, p_pym IN VARCHAR2, p_id_card IN VARCHAR2, p_phone IN VARCHAR2, p_mobile IN VARCHAR2, p_email IN VARCHAR2, p_qq IN VARCHAR2,
  p_address IN VARCHAR2, p_memo IN VARCHAR2, p_modify_by_id IN VARCHAR2, p_use_flag IN NUMBER, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jk_customers WHERE cus_code = p_cus_code AND cus_id <> p_cus_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jk_customers SET per_sortcls_id = p_per_sortcls_id, sex_id = p_sex_id, jk_cus_type_id = p_cus_type_id, cus_code = p_cus_code,
         cus_name = p_cus_name, birthday = p_birthday, pym = p_pym, id_card = p_id_card, phone = p_phone, mobile = p_mobile, email = p_email,
         qq = p_qq, address = p_address, memo = p_memo, modify_by_id = p_modify_by_id, modify_time = sysdate, use_flag = p_use_flag
   WHERE cus_id = p_cus_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
