-- Changes a specialty; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_specialty_lst(
  p_specialty_id IN NUMBER,
  p_specialty_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_order_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_specialty_lst WHERE specialty_name = p_specialty_name AND specialty_id <> p_specialty_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_specialty_lst SET specialty_name = p_specialty_name, parent_id = p_parent_id, order_id = p_order_id, use_flag = p_use_flag
   WHERE specialty_id = p_specialty_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
