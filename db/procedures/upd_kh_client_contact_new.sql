-- Changes a client's contact of one type; E0002 when the client has none of that type.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_kh_client_contact_New(
  p_contact_type_id IN NUMBER,
  p_cid IN NUMBER,
  p_modify_by IN NUMBER,
  p_content IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE kh_client_contact SET modify_by = p_modify_by, content = p_content, place = p_place, memo = p_memo, use_state_id = p_use_state_id, modify_time = sysdate
   WHERE cid = p_cid AND contact_type_id = p_contact_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
