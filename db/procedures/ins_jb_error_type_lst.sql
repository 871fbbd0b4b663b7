-- Adds an error type (use_flag, when left out, 1); E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_error_type_lst(
  p_error_type_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_error_type_lst WHERE error_type_name = p_error_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_error_type_lst(error_type_id, error_type_name, parent_id, use_flag, order_id)
  VALUES (seq_jb_error_type_lst.nextval, p_error_type_name, p_parent_id, nvl(p_use_flag, 1), seq_jb_error_type_lst.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
