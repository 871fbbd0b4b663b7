-- Deletes a data sheet; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_bb_datasheet_lst(
  p_datasheet_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM bb_datasheet_lst WHERE bb_datasheet_lst.datasheet_id = p_datasheet_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
