-- Adds a row to xm_item_discont.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_item_discont(
  p_item_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_discount IN NUMBER,
  p_start_time IN DATE,
  p_end_time IN DATE,
  p_memo IN VARCHAR2,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_xm_item_discont.nextval;
  INSERT INTO xm_item_discont(item_discont_id, item_id, create_by, use_state_id, discount, start_time, end_time, memo, is_show, can_del, place, create_time)
  VALUES (v_id, p_item_id, p_create_by, p_use_state_id, p_discount, p_start_time, p_end_time, p_memo, p_is_show, p_can_del, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
