-- Sets the finance confirmation of a registration, its payment check and the time; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_TJ_REG_ACCOUNT_CHK_Time(
  p_REG_ID IN NUMBER,
  p_ACCOUNT_CHECK_ID IN NUMBER,
  p_MODIFY_BY IN NUMBER,
  p_CHECK_PAY_ID IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_regist SET account_check = p_ACCOUNT_CHECK_ID, check_pay_id = p_CHECK_PAY_ID, account_chk_time = sysdate, modify_by = p_MODIFY_BY, modify_time = sysdate
   WHERE reg_id = p_REG_ID;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
