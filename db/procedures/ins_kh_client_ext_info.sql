-- Adds a row to kh_client_ext_info.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_kh_client_ext_info(
  p_info_type_id IN NUMBER,
  p_cid IN NUMBER,
  p_create_by IN NUMBER,
  p_ext_info_content IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO kh_client_ext_info(client_ext_info_id, info_type_id, cid, create_by, ext_info_content, memo, use_state_id, create_time, place)
  VALUES (seq_kh_client_ext_info.nextval, p_info_type_id, p_cid, p_create_by, p_ext_info_content, p_memo, p_use_state_id, sysdate, seq_kh_client_ext_info.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
