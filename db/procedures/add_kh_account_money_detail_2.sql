-- Takes a payment on a receivable for one person (p_person_reg_id, p_person_type) of it: the payment is
-- recorded on the receivable as ADD_KH_Account_Money_Detail_1 does; E0002 when the person's registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ADD_KH_Account_Money_Detail_2(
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
  kdys IN VARCHAR2,
  p_person_reg_id IN NUMBER,
  p_person_type IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_person_reg_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  ADD_KH_Account_Money_Detail_1(p_account_id, p_pay_kind_id, p_create_by, p_use_state_id, p_money, p_memo, p_pay_type_id,
    table_Record_Id, IS_RECEIVE, p_ACCOUNT_SHOULD_PAY_ID, pay_Mode_ID, card_Code, kdys, p_flag);
END;
$$
DELIMITER ;
