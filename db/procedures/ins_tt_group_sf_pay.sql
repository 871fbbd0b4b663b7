-- Opens a payment of a group's batch and returns its id (0 on failure); E0002 when the batch is
-- not the group's.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_group_sf_pay(
  p_group_id IN NUMBER,
  p_create_by IN NUMBER,
  p_pay_type_id IN NUMBER,
  p_should_pay IN NUMBER,
  p_gr_batch_id IN NUMBER,
  p_flag OUT VARCHAR2,
  p_SF_GR_PAYID OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  p_SF_GR_PAYID := 0;
  SELECT count(*) INTO n FROM tt_gr_batch WHERE gr_batch_id = p_gr_batch_id AND group_id = p_group_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO sf_gr_pay(gr_pay_id, gr_batch_id, pay_type_id, should_pay, has_pay, is_pay_all, place, create_by, create_time)
  VALUES (seq_sf_gr_pay.nextval, p_gr_batch_id, p_pay_type_id, p_should_pay, 0, 0, seq_sf_gr_pay.currval, p_create_by, sysdate);
  p_SF_GR_PAYID := seq_sf_gr_pay.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
