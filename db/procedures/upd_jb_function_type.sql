-- Changes a function type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_function_type(
  p_function_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_function_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_father IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_function_type WHERE function_type_name = p_function_type_name AND function_type_id <> p_function_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_function_type SET modify_by = p_modify_by, function_type_name = p_function_type_name, memo = p_memo, place = p_place, "key" = p_key, father = p_father, modify_time = sysdate, pym = f_pym(p_function_type_name)
   WHERE function_type_id = p_function_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
