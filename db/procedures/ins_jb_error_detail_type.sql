-- Adds an error detail type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_error_detail_type(
  p_error_detail_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_create_by IN NUMBER,
  p_father IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_error_detail_type WHERE error_detail_type_name = p_error_detail_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_error_detail_type(error_detail_type_id, error_detail_type_name, memo, "key", create_by, father, place, create_time, pym)
  VALUES (seq_jb_error_detail_type.nextval, p_error_detail_type_name, p_memo, p_key, p_create_by, p_father, seq_jb_error_detail_type.currval, sysdate, f_pym(p_error_detail_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
