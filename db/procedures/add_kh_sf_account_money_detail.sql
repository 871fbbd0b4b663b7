-- Takes a payment on a receivable with no ordering doctor: ADD_KH_Account_Money_Detail_1 does the work.
DELIMITER $$
CREATE OR REPLACE PROCEDURE add_kh_sf_account_money_detail(
  p_account_id IN NUMBER,
  p_pay_kind_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_money IN NUMBER,
  p_memo IN VARCHAR2,
  p_pay_type_id IN NUMBER,
  table_Record_Id IN NUMBER,
  IS_RECEIVE IN NUMBER,
  p_ACCOUNT_SHOULD_PAY_ID IN NUMBER,
  pay_Mode_ID IN NUMBER,
  card_Code IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  ADD_KH_Account_Money_Detail_1(p_account_id, p_pay_kind_id, p_create_by, p_use_state_id, p_money, p_memo, p_pay_type_id,
    table_Record_Id, IS_RECEIVE, p_ACCOUNT_SHOULD_PAY_ID, pay_Mode_ID, card_Code, NULL, p_flag);
END;
$$
DELIMITER ;
