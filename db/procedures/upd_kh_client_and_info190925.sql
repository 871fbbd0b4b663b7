-- Changes a client and its information, with its passport, at the front desk; E0002 when the client is missing. The birthday comes as text
-- (m/d/yyyy, yyyy-mm-dd or yyyy/m/d).
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_kh_client_and_info190925(
  p_cid IN NUMBER,
  p_name IN VARCHAR2,
  p_birthday IN VARCHAR2,
  p_place IN NUMBER,
  p_client_use_state_id IN NUMBER,
  p_sex_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_client_class_id IN NUMBER,
  p_marriage_type_id IN NUMBER,
  p_nation_type_id IN NUMBER,
  p_country_type_id IN NUMBER,
  p_group_id IN NUMBER,
  p_address IN VARCHAR2,
  p_identity_card IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_passport IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE kh_client SET name = p_name, pym = f_pym(p_name), place = p_place, client_use_state_id = p_client_use_state_id, sex_id = p_sex_id,
         client_class_id = p_client_class_id, modify_by = p_modify_by, modify_time = sysdate,
         birthday = coalesce(str_to_date(p_birthday, '%m/%d/%Y'), str_to_date(p_birthday, '%Y-%m-%d'), str_to_date(p_birthday, '%Y/%m/%d'))
   WHERE cid = p_cid;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  UPDATE kh_client_info SET marriage_type_id = p_marriage_type_id, nation_type_id = p_nation_type_id, country_type_id = p_country_type_id,
         group_id = p_group_id, address = p_address, identity_card = p_identity_card, memo = p_memo, passport = p_passport
   WHERE cid = p_cid;
  p_flag := '0';
END;
$$
DELIMITER ;
