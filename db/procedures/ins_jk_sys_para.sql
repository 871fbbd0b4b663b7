-- Adds a health-service parameter; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jk_sys_para(
  p_para_type_id IN NUMBER,
  p_para_name IN VARCHAR2,
  p_para_code IN VARCHAR2,
  p_father IN NUMBER,
  p_para_value IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_create_by_id IN VARCHAR2,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jk_sys_para WHERE para_code = p_para_code;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jk_sys_para(para_id, para_type_id, para_name, para_code, father, para_value, memo, create_by_id, use_flag, place, create_time)
  VALUES (seq_jk_sys_para.nextval, p_para_type_id, p_para_name, p_para_code, p_father, p_para_value, p_memo, p_create_by_id, p_use_flag, seq_jk_sys_para.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
