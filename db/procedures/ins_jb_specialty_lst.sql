-- Adds a specialty; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_specialty_lst(
  p_specialty_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_specialty_lst WHERE specialty_name = p_specialty_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_specialty_lst(specialty_id, specialty_name, parent_id, use_flag, order_id)
  VALUES (seq_jb_specialty_lst.nextval, p_specialty_name, p_parent_id, p_use_flag, seq_jb_specialty_lst.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
