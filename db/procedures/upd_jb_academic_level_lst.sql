-- Changes an academic level; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_academic_level_lst(
  p_academic_level_id IN NUMBER,
  p_academic_level_name IN VARCHAR2,
  p_order_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_academic_level_lst WHERE academic_level_name = p_academic_level_name AND academic_level_id <> p_academic_level_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_academic_level_lst SET academic_level_name = p_academic_level_name, order_id = p_order_id, use_flag = p_use_flag
   WHERE academic_level_id = p_academic_level_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
