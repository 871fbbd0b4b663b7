-- Deletes an account; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_sf_account(
  p_account_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM sf_account WHERE account_id = p_account_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
