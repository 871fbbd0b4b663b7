-- Records what a group batch is to pay from an account; E0002 when the batch is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE group_money(
  p_pay_type_id IN NUMBER,
  p_gr_batch_id IN NUMBER,
  p_account_id IN NUMBER,
  p_should_pay IN NUMBER,
  p_create_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tt_gr_batch WHERE gr_batch_id = p_gr_batch_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  v_id := seq_sf_gr_pay.nextval;
  INSERT INTO sf_gr_pay(gr_pay_id, gr_batch_id, account_id, pay_type_id, place, should_pay, create_by, create_time)
  VALUES (v_id, p_gr_batch_id, p_account_id, p_pay_type_id, v_id, p_should_pay, p_create_by, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
