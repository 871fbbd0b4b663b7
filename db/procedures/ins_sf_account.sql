-- Opens an account; E0001 when the account code is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_sf_account(
  p_account_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_account_code IN VARCHAR2,
  p_money IN NUMBER,
  p_pwd IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_account WHERE account_code = p_account_code;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO sf_account(account_id, account_type_id, create_by, use_state_id, account_code, money, pwd, memo, create_time, place)
  VALUES (seq_sf_account.nextval, p_account_type_id, p_create_by, p_use_state_id, p_account_code, p_money, p_pwd, p_memo, sysdate, seq_sf_account.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
