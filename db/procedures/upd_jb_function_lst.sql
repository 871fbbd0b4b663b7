-- Changes a function; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_function_lst(
  p_function_id IN NUMBER,
  p_function_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_order_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_remark IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_function_lst WHERE function_name = p_function_name AND function_id <> p_function_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_function_lst SET function_name = p_function_name, parent_id = p_parent_id, order_id = p_order_id, use_flag = p_use_flag, remark = p_remark
   WHERE function_id = p_function_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
