-- Changes a system parameter; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_sys_para_lst(
  p_para_id IN NUMBER,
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
  SELECT count(*) INTO n FROM jb_sys_para_lst WHERE para_code = p_para_code AND para_id <> p_para_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_sys_para_lst SET parameter_type_id = p_parameter_type_id, para_name = p_para_name, para_code = p_para_code, parent_id = p_parent_id, order_id = p_order_id, para_values = p_para_values, state = p_state, remark = p_remark
   WHERE para_id = p_para_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
