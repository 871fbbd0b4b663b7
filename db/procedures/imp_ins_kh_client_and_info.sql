-- Opens an imported client with its information and gives back the new id; E0001 when the client code is taken. The birthday comes as text (m/d/yyyy, yyyy-mm-dd or yyyy/m/d).
DELIMITER $$
CREATE OR REPLACE PROCEDURE imp_ins_kh_client_and_info(
  p_ccode IN VARCHAR2,
  p_name IN VARCHAR2,
  p_birthday IN VARCHAR2,
  p_client_use_state_id IN NUMBER,
  p_sex_id IN NUMBER,
  p_create_by IN NUMBER,
  p_client_class_id IN NUMBER,
  p_marriage_type_id IN NUMBER,
  p_nation_type_id IN NUMBER,
  p_country_type_id IN NUMBER,
  p_group_id IN NUMBER,
  p_address IN VARCHAR2,
  p_identity_card IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_newCid OUT VARCHAR2)
AS
  n NUMBER(10);
  v_birthday DATE;
BEGIN
  p_newCid := '0';
  IF p_ccode IS NOT NULL THEN
    SELECT count(*) INTO n FROM kh_client WHERE ccode = p_ccode;
    IF n > 0 THEN
      p_flag := 'E0001';
      RETURN;
    END IF;
  END IF;
  v_birthday := coalesce(str_to_date(p_birthday, '%m/%d/%Y'), str_to_date(p_birthday, '%Y-%m-%d'), str_to_date(p_birthday, '%Y/%m/%d'));
  SELECT seq_kh_client.nextval INTO n FROM dual;
  INSERT INTO kh_client(cid, ccode, name, pym, birthday, client_use_state_id, sex_id, client_class_id, create_by, create_time)
  VALUES (n, p_ccode, p_name, f_pym(p_name), v_birthday, p_client_use_state_id, p_sex_id, p_client_class_id, p_create_by, sysdate);
  INSERT INTO kh_client_info(cid, marriage_type_id, nation_type_id, country_type_id, group_id, address, identity_card, memo)
  VALUES (n, p_marriage_type_id, p_nation_type_id, p_country_type_id, p_group_id, p_address, p_identity_card, p_memo);
  p_newCid := n;
  p_flag := '0';
END;
$$
DELIMITER ;
