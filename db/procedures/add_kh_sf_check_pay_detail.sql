-- Takes a payment on a registration's check payment: adds the detail and raises what has been paid
-- (is_pay_all 1 once the amount due is covered, else 2); the registration is then paid as tj_regist_pay_set tells. A refund (pay types 2 and 4) is kept negative.
-- E0002 when the check payment is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ADD_KH_SF_Check_Pay_Detail(
  p_pay_mode_id IN NUMBER,
  p_create_by IN NUMBER,
  p_check_pay_id IN NUMBER,
  p_card_code IN VARCHAR2,
  p_pay_money IN NUMBER,
  p_memo IN VARCHAR2,
  p_pay_kind_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  v_money NUMBER;
  v_reg NUMBER(10);
BEGIN
  SELECT CASE WHEN max(pay_type_id) IN (2, 4) THEN -abs(p_pay_money) ELSE p_pay_money END INTO v_money FROM sf_check_pay WHERE check_pay_id = p_check_pay_id;
  UPDATE sf_check_pay SET has_pay = nvl(has_pay, 0) + v_money, modify_by = p_create_by, modify_time = sysdate
   WHERE check_pay_id = p_check_pay_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  UPDATE sf_check_pay SET is_pay_all = CASE WHEN abs(has_pay) >= abs(should_pay) THEN 1 ELSE 2 END WHERE check_pay_id = p_check_pay_id;
  INSERT INTO sf_check_pay_detail(check_pay_detail_id, check_pay_id, pay_mode_id, pay_kind_id, pay_money, card_code, memo, create_by, create_time)
  VALUES (seq_sf_check_pay_detail.nextval, p_check_pay_id, p_pay_mode_id, p_pay_kind_id, v_money, p_card_code, p_memo, p_create_by, sysdate);
  SELECT max(reg_id) INTO v_reg FROM sf_check_pay WHERE check_pay_id = p_check_pay_id;
  tj_regist_pay_set(v_reg);
  p_flag := '0';
END;
$$
DELIMITER ;
