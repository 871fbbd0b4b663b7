-- Adds the information row of a client; E0002 when the client is missing, E0001 when it has one.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_kh_client_info(
  p_cid IN NUMBER,
  p_marriage_type_id IN NUMBER,
  p_nation_type_id IN NUMBER,
  p_country_type_id IN NUMBER,
  p_group_id IN NUMBER,
  p_address IN VARCHAR2,
  p_technical_title IN NUMBER,
  p_identity_card IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_client WHERE cid = p_cid;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM kh_client_info WHERE cid = p_cid;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO kh_client_info(cid, marriage_type_id, nation_type_id, country_type_id, group_id, address, technical_title, identity_card, memo)
  VALUES (p_cid, p_marriage_type_id, p_nation_type_id, p_country_type_id, p_group_id, p_address, p_technical_title, p_identity_card, p_memo);
  p_flag := '0';
END;
$$
DELIMITER ;
