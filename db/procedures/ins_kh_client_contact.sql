-- Adds a row to kh_client_contact.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_kh_client_contact(
  p_contact_type_id IN NUMBER,
  p_cid IN NUMBER,
  p_create_by IN NUMBER,
  p_content IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_IS_DEFALT_SHOW IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO kh_client_contact(client_contact_id, contact_type_id, cid, create_by, content, memo, use_state_id, is_defalt_show, create_time, place)
  VALUES (seq_kh_client_contact.nextval, p_contact_type_id, p_cid, p_create_by, p_content, p_memo, p_use_state_id, p_IS_DEFALT_SHOW, sysdate, seq_kh_client_contact.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
