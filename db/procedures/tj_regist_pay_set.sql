-- Sets whether a registration is paid (tj_regist.is_pay): it is once none of its receivables is left unpaid, and then
-- its combos and check items are paid too (is_pay 1), so that the departments list its added items.
DELIMITER $$
CREATE OR REPLACE PROCEDURE tj_regist_pay_set(
  p_reg_id IN NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_check_pay WHERE reg_id = p_reg_id AND nvl(is_pay_all, 0) <> 1;
  UPDATE tj_regist SET is_pay = CASE WHEN n = 0 THEN 1 ELSE 0 END WHERE reg_id = p_reg_id;
  IF n = 0 THEN
    UPDATE tj_person_meal SET is_pay = 1 WHERE reg_id = p_reg_id;
    UPDATE tj_check_item SET is_pay = 1 WHERE reg_id = p_reg_id;
  END IF;
END;
$$
DELIMITER ;
