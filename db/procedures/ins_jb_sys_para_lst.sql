-- Adds a system parameter; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_sys_para_lst(
  p_parameter_type_id IN NUMBER,
  p_para_name IN VARCHAR2,
  p_para_code IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_order_id IN NUMBER,
  p_para_values IN VARCHAR2,
  p_state IN NUMBER,
  p_remark IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_sys_para_lst WHERE para_code = p_para_code;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_sys_para_lst(para_id, parameter_type_id, para_name, para_code, parent_id, order_id, para_values, state, remark)
  VALUES (seq_jb_sys_para_lst.nextval, p_parameter_type_id, p_para_name, p_para_code, p_parent_id, p_order_id, p_para_values, p_state, p_remark);
  p_flag := '0';
END;
$$
DELIMITER ;
