-- Changes an account; E0001 when the account code is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_sf_account(
  p_account_id IN NUMBER,
  p_account_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_account_code IN VARCHAR2,
  p_money IN NUMBER,
  p_pwd IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_modify_time IN DATE,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_account WHERE account_code = p_account_code AND account_id <> p_account_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE sf_account SET account_type_id = p_account_type_id, modify_by = p_modify_by, use_state_id = p_use_state_id, account_code = p_account_code, money = p_money, pwd = p_pwd, memo = p_memo, place = p_place, modify_time = p_modify_time
   WHERE account_id = p_account_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
