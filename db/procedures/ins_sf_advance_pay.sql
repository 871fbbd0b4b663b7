-- Opens a group's advance payment with its first amount (kept as an incoming detail);
-- E0001 when the group has one already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_sf_advance_pay(
  p_group_id IN NUMBER,
  p_advance_price IN NUMBER,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_advance_pay WHERE group_id = p_group_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO sf_advance_pay(advance_pay_id, group_id, advance_price, memo, create_by, create_time)
  VALUES (seq_sf_advance_pay.nextval, p_group_id, p_advance_price, p_memo, p_create_by, sysdate);
  INSERT INTO sf_advance_pay_detail(advance_pay_detail_id, advance_pay_id, advance_detail_price, pay_direction, memo, create_by, create_time)
  VALUES (seq_sf_advance_pay_detail.nextval, seq_sf_advance_pay.currval, p_advance_price, '1', p_memo, p_create_by, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
