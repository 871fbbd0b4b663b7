-- Deletes a row of fw_bodytostyle; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_fw_bodytostyle(
  p_bodytostyle_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM fw_bodytostyle WHERE bodytostyle_id = p_bodytostyle_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
