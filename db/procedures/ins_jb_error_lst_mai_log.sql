-- Adds an error code to the list and records it in the maintenance log; p_flag 0 on success.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_error_lst_mai_log(p_error_id IN NUMBER, p_error_type_id IN NUMBER, p_error_detail_type_id IN NUMBER,
  p_error_code IN VARCHAR2, p_parent_id IN NUMBER, p_error_content IN VARCHAR2, p_developer_id IN NUMBER, p_flag OUT NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_error_lst WHERE error_code = p_error_code;
  IF n > 0 THEN
    p_flag := 1;
    RETURN;
  END IF;
  v_id := seq_jb_error_lst.nextval;
  INSERT INTO jb_error_lst(error_id, error_type_id, error_detail_type_id, error_code, parent_id, order_id, error_content, use_flag)
  VALUES (v_id, p_error_type_id, p_error_detail_type_id, p_error_code, p_parent_id, v_id, p_error_content, 1);
  INSERT INTO jb_error_mai_log(error_mai_log_id, error_id, error_record_data, developer_id, create_time)
  VALUES (seq_jb_error_mai_log.nextval, v_id, p_error_code || ':' || p_error_content, p_developer_id, sysdate);
  p_flag := 0;
END;
$$
DELIMITER ;
