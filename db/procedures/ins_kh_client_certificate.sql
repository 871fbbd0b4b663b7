-- Adds a row to kh_client_certificate.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_kh_client_certificate(
  p_cid IN NUMBER,
  p_client_certificate_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_certificate_code IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO kh_client_certificate(client_certificate_id, cid, client_certificate_type_id, create_by, use_state_id, certificate_code, memo, create_time, place)
  VALUES (seq_kh_client_certificate.nextval, p_cid, p_client_certificate_type_id, p_create_by, p_use_state_id, p_certificate_code, p_memo, sysdate, seq_kh_client_certificate.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
