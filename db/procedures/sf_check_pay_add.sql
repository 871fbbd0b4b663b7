-- Opens a receivable of a registration (sf_check_pay, unpaid) of pay type p_pay_type_id (1 the registration's
-- check-up, 3 its added combos) for p_should_pay, when there is an amount to pay; the front desk takes payments on it.
DELIMITER $$
CREATE OR REPLACE PROCEDURE sf_check_pay_add(
  p_reg_id IN NUMBER,
  p_pay_type_id IN NUMBER,
  p_should_pay IN NUMBER,
  p_create_by IN NUMBER)
AS
BEGIN
  IF nvl(p_should_pay, 0) <> 0 THEN
    INSERT INTO sf_check_pay(check_pay_id, reg_id, cid, pay_type_id, should_pay, has_pay, is_pay_all, create_by, create_time, modify_time)
    SELECT seq_sf_check_pay.nextval, reg_id, cid, p_pay_type_id, p_should_pay, 0, 0, p_create_by, sysdate, sysdate FROM tj_regist WHERE reg_id = p_reg_id;
  END IF;
END;
$$
DELIMITER ;
