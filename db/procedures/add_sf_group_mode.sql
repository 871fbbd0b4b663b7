-- Records how (pay mode, card or bill) a group's settlement was paid; E0002 when the settlement is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE Add_Sf_Group_Mode(
  p_GROUP_PAY_ID IN NUMBER,
  p_PAY_MODE_ID IN NUMBER,
  p_CREATE_BY IN NUMBER,
  p_PAY_MONEY IN NUMBER,
  p_CARD_CODED IN VARCHAR2,
  p_PAY_MEMO IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_group_pay WHERE group_pay_id = p_GROUP_PAY_ID;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO sf_group_pay_mode(group_pay_mode_id, group_pay_id, pay_mode_id, pay_money, card_code, pay_memo, create_by, pay_time)
  VALUES (seq_sf_group_pay_mode.nextval, p_GROUP_PAY_ID, p_PAY_MODE_ID, p_PAY_MONEY, p_CARD_CODED, p_PAY_MEMO, p_CREATE_BY, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
