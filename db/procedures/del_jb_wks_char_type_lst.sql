-- Deletes a workstation setting type; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_wks_char_type_lst(
  p_wks_char_type_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_wks_char_type_lst WHERE wks_char_type_id = p_wks_char_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
