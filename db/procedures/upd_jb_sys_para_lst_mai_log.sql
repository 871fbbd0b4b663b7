-- Changes a system parameter and records the old and new value for the developer (or worker);
-- p_flag 0, or 2 when the parameter is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_sys_para_lst_mai_log(
  p_para_id IN NUMBER, p_parameter_type_id IN NUMBER, p_para_name IN VARCHAR2, p_para_code IN VARCHAR2, p_parent_id IN NUMBER,
  p_order_id IN NUMBER, p_para_values IN VARCHAR2, p_state IN NUMBER, p_remark IN VARCHAR2, p_developer_id IN NUMBER, p_flag OUT NUMBER)
AS
  n NUMBER(10);
  old VARCHAR2(2000);
BEGIN
  SELECT count(*) INTO n FROM jb_sys_para_lst WHERE para_id = p_para_id;
  IF n = 0 THEN
    p_flag := 2;
    RETURN;
  END IF;
  SELECT para_values INTO old FROM jb_sys_para_lst WHERE para_id = p_para_id;
  UPDATE jb_sys_para_lst SET parameter_type_id = p_parameter_type_id, para_name = p_para_name, para_code = p_para_code, parent_id = p_parent_id,
         order_id = p_order_id, para_values = p_para_values, state = p_state, remark = p_remark
   WHERE para_id = p_para_id;
  INSERT INTO jb_sys_para_mai_log(sys_para_mai_id, sys_para_id, developer_id, para_record_data, create_time)
  VALUES (seq_jb_sys_para_mai_log.nextval, p_para_id, p_developer_id, p_para_code || ': ' || old || ' -> ' || p_para_values, sysdate);
  p_flag := 0;
END;
$$
DELIMITER ;
