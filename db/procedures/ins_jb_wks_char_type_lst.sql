-- Adds a workstation setting type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_wks_char_type_lst(
  p_type_name IN VARCHAR2,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_wks_char_type_lst WHERE type_name = p_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_wks_char_type_lst(wks_char_type_id, type_name, use_flag)
  VALUES (seq_jb_wks_char_type_lst.nextval, p_type_name, p_use_flag);
  p_flag := '0';
END;
$$
DELIMITER ;
