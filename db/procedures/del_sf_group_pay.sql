-- Undoes a group's settlement: its pay modes and members go and the members' accounts open again.
-- E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE Del_Sf_Group_Pay(
  p_GROUP_PAY_ID IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_regist_state SET is_checkout = 0
   WHERE reg_id IN (SELECT c.reg_id FROM sf_check_pay c JOIN sf_group_pay_detail d ON d.check_pay_id = c.check_pay_id WHERE d.group_pay_id = p_GROUP_PAY_ID);
  UPDATE sf_check_pay SET account_end = 0
   WHERE check_pay_id IN (SELECT check_pay_id FROM sf_group_pay_detail WHERE group_pay_id = p_GROUP_PAY_ID);
  DELETE FROM sf_group_pay_detail WHERE group_pay_id = p_GROUP_PAY_ID;
  DELETE FROM sf_group_pay_mode WHERE group_pay_id = p_GROUP_PAY_ID;
  DELETE FROM sf_group_pay WHERE group_pay_id = p_GROUP_PAY_ID;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
