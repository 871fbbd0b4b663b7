-- Adds an academic level; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_academic_level_lst(
  p_academic_level_name IN VARCHAR2,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_academic_level_lst WHERE academic_level_name = p_academic_level_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_academic_level_lst(academic_level_id, academic_level_name, use_flag, order_id)
  VALUES (seq_jb_academic_level_lst.nextval, p_academic_level_name, p_use_flag, seq_jb_academic_level_lst.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
