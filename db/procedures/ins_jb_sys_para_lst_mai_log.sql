-- Adds a system parameter and records the change for the developer; p_flag 0, or 1 when the code is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_sys_para_lst_mai_log(
  p_parameter_type_id IN NUMBER, p_para_name IN VARCHAR2, p_para_code IN VARCHAR2, p_parent_id IN NUMBER, p_para_values IN VARCHAR2,
  p_state IN NUMBER, p_remark IN VARCHAR2, p_developer_id IN NUMBER, p_flag OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_sys_para_lst WHERE para_code = p_para_code;
  IF n > 0 THEN
    p_flag := 1;
    RETURN;
  END IF;
  n := seq_jb_sys_para_lst.nextval;
  INSERT INTO jb_sys_para_lst(para_id, parameter_type_id, para_name, para_code, parent_id, order_id, para_values, state, remark)
  VALUES (n, p_parameter_type_id, p_para_name, p_para_code, p_parent_id, n, p_para_values, p_state, p_remark);
  INSERT INTO jb_sys_para_mai_log(sys_para_mai_id, sys_para_id, developer_id, para_record_data, create_time)
  VALUES (seq_jb_sys_para_mai_log.nextval, n, p_developer_id, '新增 ' || p_para_code || '=' || p_para_values, sysdate);
  p_flag := 0;
END;
$$
DELIMITER ;
