-- Adds a function; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_function_lst(
  p_function_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_remark IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_function_lst WHERE function_name = p_function_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_function_lst(function_id, function_name, parent_id, use_flag, remark, order_id)
  VALUES (seq_jb_function_lst.nextval, p_function_name, p_parent_id, p_use_flag, p_remark, seq_jb_function_lst.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
