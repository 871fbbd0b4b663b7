-- Changes an academic subject; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_academic_subject_lst(
  p_discipline_id IN NUMBER,
  p_discipline_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_order_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_keywords IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_academic_subject_lst WHERE discipline_name = p_discipline_name AND discipline_id <> p_discipline_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_academic_subject_lst SET discipline_name = p_discipline_name, parent_id = p_parent_id, order_id = p_order_id, use_flag = p_use_flag, keywords = p_keywords
   WHERE discipline_id = p_discipline_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
