-- Books an amount on an advance payment: pay_direction '1' pays in, '0' pays out of the balance.
-- E0002 when the advance payment is missing, E0801 when the balance does not cover a payment out.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_sf_advance_pay_detail(
  p_advance_pay_id IN NUMBER,
  p_advance_detail_price IN NUMBER,
  p_pay_direction IN VARCHAR2,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_balance NUMBER(12,2);
  v_amount NUMBER(12,2);
BEGIN
  SELECT max(advance_price) INTO v_balance FROM sf_advance_pay WHERE advance_pay_id = p_advance_pay_id;
  IF v_balance IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  v_amount := CASE WHEN p_pay_direction = '0' THEN -p_advance_detail_price ELSE p_advance_detail_price END;
  IF v_balance + v_amount < 0 THEN
    p_flag := 'E0801';
    RETURN;
  END IF;
  INSERT INTO sf_advance_pay_detail(advance_pay_detail_id, advance_pay_id, advance_detail_price, pay_direction, memo, create_by, create_time)
  VALUES (seq_sf_advance_pay_detail.nextval, p_advance_pay_id, p_advance_detail_price, p_pay_direction, p_memo, p_create_by, sysdate);
  UPDATE sf_advance_pay SET advance_price = advance_price + v_amount, modify_by = p_create_by, modify_time = sysdate
   WHERE advance_pay_id = p_advance_pay_id;
  p_flag := '0';
END;
$$
DELIMITER ;
