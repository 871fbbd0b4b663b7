-- Sets the state of a member card; E0002 when the card is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_single_ka_card_state(
  p_card_code IN VARCHAR2,
  p_card_state IN NUMBER,
  p_create_by IN NUMBER,
  p_ip IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE ka_card SET card_state = p_card_state, modify_by = p_create_by, modify_time = sysdate WHERE card_code = p_card_code;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
