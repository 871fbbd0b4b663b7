-- Deletes a workstation setting; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_wks_char_lst(
  p_wks_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_wks_char_lst WHERE wks_id = p_wks_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
