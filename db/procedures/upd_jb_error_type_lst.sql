-- Changes an error type (use_flag, when left out, kept); E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_error_type_lst(
  p_error_type_id IN NUMBER,
  p_error_type_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_order_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_error_type_lst WHERE error_type_name = p_error_type_name AND error_type_id <> p_error_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_error_type_lst SET error_type_name = p_error_type_name, parent_id = p_parent_id, order_id = p_order_id, use_flag = nvl(p_use_flag, use_flag)
   WHERE error_type_id = p_error_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
