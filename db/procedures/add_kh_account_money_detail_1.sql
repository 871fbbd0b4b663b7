-- Takes a payment of p_money on a receivable: the record table_Record_Id of the table its pay kind names
-- (sf_check_pay: a registration's check payment, sf_gr_pay: a batch's group payment). Adds the payment detail
-- (with the ordering doctor kdys) and raises what has been paid; the receivable is then paid in full (1) or in
-- part (2); the registration paid for, or each of the batch's, is then paid as tj_regist_pay_set tells. A registration's refund (pay types 2 and 4) is kept negative, a batch's positive. E0002 when the pay
-- kind or the record is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ADD_KH_Account_Money_Detail_1(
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
  p_flag OUT VARCHAR2)
AS
  v_table VARCHAR2(50);
  v_money NUMBER;
  v_reg NUMBER(10);
BEGIN
  SELECT max(table_name) INTO v_table FROM sf_pay_kind WHERE pay_kind_id = p_pay_kind_id;
  IF v_table = 'sf_gr_pay' THEN
    UPDATE sf_gr_pay SET has_pay = nvl(has_pay, 0) + p_money WHERE gr_pay_id = table_Record_Id;
    IF SQL%ROWCOUNT = 0 THEN
      p_flag := 'E0002';
      RETURN;
    END IF;
    UPDATE sf_gr_pay SET is_pay_all = CASE WHEN has_pay >= should_pay THEN 1 ELSE 2 END WHERE gr_pay_id = table_Record_Id;
    INSERT INTO sf_gr_pay_detail(gr_pay_detail_id, gr_pay_id, pay_mode_id, pay_money, pay_time, bill_code, memo, create_by)
    VALUES (seq_sf_gr_pay_detail.nextval, table_Record_Id, pay_Mode_ID, p_money, sysdate, card_Code, p_memo, p_create_by);
    FOR r IN (SELECT l.reg_id FROM tt_gr_batchl_reg l JOIN sf_gr_pay p ON p.gr_batch_id = l.gr_batch_id WHERE p.gr_pay_id = table_Record_Id) LOOP
      tj_regist_pay_set(r.reg_id);
    END LOOP;
  ELSIF v_table = 'sf_check_pay' THEN
    SELECT CASE WHEN max(pay_type_id) IN (2, 4) THEN -abs(p_money) ELSE p_money END INTO v_money FROM sf_check_pay WHERE check_pay_id = table_Record_Id;
    UPDATE sf_check_pay SET has_pay = nvl(has_pay, 0) + v_money, modify_by = p_create_by, modify_time = sysdate WHERE check_pay_id = table_Record_Id;
    IF SQL%ROWCOUNT = 0 THEN
      p_flag := 'E0002';
      RETURN;
    END IF;
    UPDATE sf_check_pay SET is_pay_all = CASE WHEN abs(has_pay) >= abs(should_pay) THEN 1 ELSE 2 END WHERE check_pay_id = table_Record_Id;
    INSERT INTO sf_check_pay_detail(check_pay_detail_id, check_pay_id, pay_mode_id, pay_kind_id, pay_money, card_code, memo, doctor, create_by, create_time)
    VALUES (seq_sf_check_pay_detail.nextval, table_Record_Id, pay_Mode_ID, p_pay_kind_id, v_money, card_Code, p_memo, kdys, p_create_by, sysdate);
    SELECT max(reg_id) INTO v_reg FROM sf_check_pay WHERE check_pay_id = table_Record_Id;
    tj_regist_pay_set(v_reg);
  ELSE
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
