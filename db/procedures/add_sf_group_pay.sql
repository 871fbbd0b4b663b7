-- Opens a group's settlement and returns its id.
DELIMITER $$
CREATE OR REPLACE PROCEDURE Add_Sf_Group_Pay(
  p_GROUP_ID IN NUMBER,
  p_GROUP_NAME IN VARCHAR2,
  p_SHOULD_PAY IN NUMBER,
  p_PAY_PRICE IN NUMBER,
  p_ACCOUNT_END IN NUMBER,
  p_PAY_OVER_BY IN NUMBER,
  p_PAY_OVER_MEMO IN VARCHAR2,
  p_GROUP_PAY_NAME IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_new_pay_id OUT VARCHAR2)
AS
BEGIN
  INSERT INTO sf_group_pay(group_pay_id, group_id, group_name, group_pay_name, should_pay, pay_price, account_end, pay_over_by, pay_over_memo, pay_over_time)
  VALUES (seq_sf_group_pay.nextval, p_GROUP_ID, p_GROUP_NAME, p_GROUP_PAY_NAME, p_SHOULD_PAY, p_PAY_PRICE, p_ACCOUNT_END, p_PAY_OVER_BY, p_PAY_OVER_MEMO, sysdate);
  p_new_pay_id := seq_sf_group_pay.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
