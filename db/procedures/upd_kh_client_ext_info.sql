-- Changes a row of kh_client_ext_info, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_kh_client_ext_info(
  p_client_ext_info_id IN NUMBER,
  p_info_type_id IN NUMBER,
  p_cid IN NUMBER,
  p_modify_by IN VARCHAR2,
  p_ext_info_content IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE kh_client_ext_info SET info_type_id = p_info_type_id, cid = p_cid, modify_by = p_modify_by, ext_info_content = p_ext_info_content, place = p_place, memo = p_memo, use_state_id = p_use_state_id, modify_time = sysdate
   WHERE client_ext_info_id = p_client_ext_info_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
