-- Deletes a row of kh_client_use_state; E0003 when it may not be deleted, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_kh_client_use_state(
  p_client_use_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_client_use_state WHERE client_use_state_id = p_client_use_state_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM kh_client_use_state WHERE client_use_state_id = p_client_use_state_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
