-- Adds an academic subject; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_academic_subject_lst(
  p_discipline_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_keywords IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_academic_subject_lst WHERE discipline_name = p_discipline_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_academic_subject_lst(discipline_id, discipline_name, parent_id, use_flag, keywords, order_id)
  VALUES (seq_jb_academic_subject_lst.nextval, p_discipline_name, p_parent_id, p_use_flag, p_keywords, seq_jb_academic_subject_lst.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
