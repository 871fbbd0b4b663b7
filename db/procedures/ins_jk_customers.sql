-- Adds a health-service customer and returns its id in p_newCid; E0001 when the code is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jk_customers(
  p_per_sortcls_id IN NUMBER, p_sex_id IN NUMBER, p_cus_type_id IN NUMBER, p_cus_code IN VARCHAR2, p_cus_name IN VARCHAR2,
  p_birthday IN DATE, p_id_card IN VARCHAR2, p_phone IN VARCHAR2, p_mobile IN VARCHAR2, p_email IN VARCHAR2, p_qq IN VARCHAR2,
  p_address IN VARCHAR2, p_memo IN VARCHAR2, p_create_by_id IN VARCHAR2, p_use_flag IN NUMBER, p_flag OUT VARCHAR2, p_newCid OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jk_customers WHERE cus_code = p_cus_code;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  n := seq_jk_customers.nextval;
  INSERT INTO jk_customers(cus_id, per_sortcls_id, sex_id, jk_cus_type_id, cus_code, cus_name, birthday, pym, id_card, phone, mobile, email, qq,
         address, place, memo, create_time, create_by_id, use_flag)
  VALUES (n, p_per_sortcls_id, p_sex_id, p_cus_type_id, p_cus_code, p_cus_name, p_birthday, f_pym(p_cus_name), p_id_card, p_phone, p_mobile, p_email, p_qq,
         p_address, n, p_memo, sysdate, p_create_by_id, p_use_flag);
  p_newCid := n;
  p_flag := '0';
END;
$$
DELIMITER ;
