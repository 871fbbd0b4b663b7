-- Changes an error code of the list and records it in the maintenance log; p_flag 0 on success.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_error_lst_mai_log(p_error_id IN NUMBER, p_error_type_id IN NUMBER, p_error_detail_type_id IN NUMBER,
  p_error_code IN VARCHAR2, p_arent_id IN NUMBER, p_error_content IN VARCHAR2, P_developerID IN NUMBER, p_flag OUT NUMBER)
AS
BEGIN
  UPDATE jb_error_lst SET error_type_id = p_error_type_id, error_detail_type_id = p_error_detail_type_id, error_code = p_error_code,
         parent_id = p_arent_id, error_content = p_error_content
   WHERE error_id = p_error_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 1;
    RETURN;
  END IF;
  INSERT INTO jb_error_mai_log(error_mai_log_id, error_id, error_record_data, developer_id, create_time)
  VALUES (seq_jb_error_mai_log.nextval, p_error_id, p_error_code || ':' || p_error_content, P_developerID, sysdate);
  p_flag := 0;
END;
$$
DELIMITER ;
