-- Changes a health-service parameter; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jk_sys_para(
  p_para_id IN NUMBER,
  p_para_type_id IN NUMBER,
  p_para_name IN VARCHAR2,
  p_para_code IN VARCHAR2,
  p_father IN NUMBER,
  p_para_value IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_modify_by_id IN VARCHAR2,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2,
  p_place IN NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jk_sys_para WHERE para_code = p_para_code AND para_id <> p_para_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jk_sys_para SET para_type_id = p_para_type_id, para_name = p_para_name, para_code = p_para_code, father = p_father, para_value = p_para_value, memo = p_memo, modify_by_id = p_modify_by_id, use_flag = p_use_flag, place = p_place, modify_time = sysdate
   WHERE para_id = p_para_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
