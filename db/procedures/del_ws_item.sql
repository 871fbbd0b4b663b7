-- Deletes a worksheet item mapping; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_ws_item(
  p_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM ws_item WHERE id = p_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
