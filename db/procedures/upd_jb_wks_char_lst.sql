-- Changes a workstation setting; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_wks_char_lst(
  p_wks_id IN NUMBER,
  p_wks_char_type_id IN NUMBER,
  p_char_values IN VARCHAR2,
  p_worker_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE jb_wks_char_lst SET wks_char_type_id = p_wks_char_type_id, char_values = p_char_values, worker_id = p_worker_id
   WHERE wks_id = p_wks_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
