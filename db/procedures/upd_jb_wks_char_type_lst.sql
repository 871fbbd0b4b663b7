-- Changes a workstation setting type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_wks_char_type_lst(
  p_wks_char_type_id IN NUMBER,
  p_type_name IN VARCHAR2,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_wks_char_type_lst WHERE type_name = p_type_name AND wks_char_type_id <> p_wks_char_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_wks_char_type_lst SET type_name = p_type_name, use_flag = p_use_flag
   WHERE wks_char_type_id = p_wks_char_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
