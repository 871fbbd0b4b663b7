-- Adds an error detail type (pym given); E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_error_detail_type_lst(
  p_error_detail_type_name IN VARCHAR2,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_pym IN VARCHAR2,
  p_create_by IN NUMBER,
  p_place IN NUMBER,
  p_flag OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_error_detail_type WHERE error_detail_type_name = p_error_detail_type_name;
  IF n > 0 THEN
    p_flag := 1;
    RETURN;
  END IF;
  INSERT INTO jb_error_detail_type(error_detail_type_id, error_detail_type_name, father, memo, pym, create_by, place, create_time)
  VALUES (seq_jb_error_detail_type.nextval, p_error_detail_type_name, p_father, p_memo, p_pym, p_create_by, p_place, sysdate);
  p_flag := 0;
END;
$$
DELIMITER ;
