-- Deletes a use state; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_qt_use_state(
  p_use_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM qt_use_state WHERE use_state_id = p_use_state_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
