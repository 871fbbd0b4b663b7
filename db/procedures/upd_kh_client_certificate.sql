-- Changes a row of kh_client_certificate, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_kh_client_certificate(
  p_client_certificate_id IN NUMBER,
  p_cid IN NUMBER,
  p_client_certificate_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_certificate_code IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE kh_client_certificate SET cid = p_cid, client_certificate_type_id = p_client_certificate_type_id, modify_by = p_modify_by, use_state_id = p_use_state_id, certificate_code = p_certificate_code, memo = p_memo, place = p_place, modify_time = sysdate
   WHERE client_certificate_id = p_client_certificate_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
