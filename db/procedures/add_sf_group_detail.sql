-- Puts a registration's check payment into a group's settlement and closes its account (account_end,
-- is_checkout). E0002 when the settlement or the check payment is missing, E0001 when the check
-- payment is settled already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE Add_Sf_Group_Detail(
  p_GROUP_PAY_ID IN NUMBER,
  p_CHECK_PAY_ID IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_end NUMBER(10);
  v_reg NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_group_pay WHERE group_pay_id = p_GROUP_PAY_ID;
  SELECT max(nvl(account_end, 0)), max(reg_id) INTO v_end, v_reg FROM sf_check_pay WHERE check_pay_id = p_CHECK_PAY_ID;
  IF n = 0 OR v_end IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  IF v_end = 1 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO sf_group_pay_detail(group_pay_detail_id, group_pay_id, check_pay_id)
  VALUES (seq_sf_group_pay_detail.nextval, p_GROUP_PAY_ID, p_CHECK_PAY_ID);
  UPDATE sf_check_pay SET account_end = 1 WHERE check_pay_id = p_CHECK_PAY_ID;
  UPDATE tj_regist_state SET is_checkout = 1 WHERE reg_id = v_reg;
  IF SQL%ROWCOUNT = 0 THEN
    INSERT INTO tj_regist_state(reg_id, is_checkout) VALUES (v_reg, 1);
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
