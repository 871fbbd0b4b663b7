-- Adds a row to xm_item_lis; 40001 when the LIS code is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_item_lis200925(
  p_item_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_lis_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_interface_type IN VARCHAR2,
  p_interface_code IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_item_lis WHERE lis_id = p_lis_id;
  IF n > 0 THEN
    p_flag := '40001';
    RETURN;
  END IF;
  v_id := seq_xm_item_lis.nextval;
  INSERT INTO xm_item_lis(item_lis_id, item_id, create_by, use_state_id, lis_id, memo, is_show, can_del, interface_type, interface_code, place, create_time)
  VALUES (v_id, p_item_id, p_create_by, p_use_state_id, p_lis_id, p_memo, p_is_show, p_can_del, p_interface_type, p_interface_code, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
