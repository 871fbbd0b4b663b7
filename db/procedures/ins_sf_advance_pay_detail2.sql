-- Books an amount on a group's advance payment (see ins_sf_advance_pay_detail); E0002 when the
-- group has none.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_sf_advance_pay_detail2(
  p_group_id IN NUMBER,
  p_advance_detail_price IN NUMBER,
  p_pay_direction IN VARCHAR2,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
BEGIN
  SELECT max(advance_pay_id) INTO v_id FROM sf_advance_pay WHERE group_id = p_group_id;
  ins_sf_advance_pay_detail(nvl(v_id, -1), p_advance_detail_price, p_pay_direction, p_create_by, p_memo, p_flag);
END;
$$
DELIMITER ;
