-- Sets whether a registration is paid. Once none of its own receivables (sf_check_pay) is left unpaid, its combos and
-- check items are paid (is_pay 1), so that the departments list its added items; the registration itself is paid
-- (tj_regist.is_pay) once, besides, no payment of its group's batch (sf_gr_pay) is left unpaid.
DELIMITER $$
CREATE OR REPLACE PROCEDURE tj_regist_pay_set(
  p_reg_id IN NUMBER)
AS
  n NUMBER(10);
  g NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_check_pay WHERE reg_id = p_reg_id AND nvl(is_pay_all, 0) <> 1;
  SELECT count(*) INTO g FROM sf_gr_pay p JOIN tt_gr_batchl_reg l ON l.gr_batch_id = p.gr_batch_id
   WHERE l.reg_id = p_reg_id AND nvl(p.is_pay_all, 0) <> 1;
  UPDATE tj_regist SET is_pay = CASE WHEN n + g = 0 THEN 1 ELSE 0 END WHERE reg_id = p_reg_id;
  IF n = 0 THEN
    UPDATE tj_person_meal SET is_pay = 1 WHERE reg_id = p_reg_id;
    UPDATE tj_check_item SET is_pay = 1 WHERE reg_id = p_reg_id;
  END IF;
END;
$$
DELIMITER ;
