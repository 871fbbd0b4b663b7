-- Adds a row to cx_bar_gr_name_show_item.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_cx_bar_gr_name_show_item(
  p_bar_gr_id IN NUMBER,
  p_bar_gr_show_item_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_cx_bar_gr_name_show_item.nextval;
  INSERT INTO cx_bar_gr_name_show_item(bar_gr_name_show_item_id, bar_gr_id, bar_gr_show_item_id, create_by, use_state_id, memo, place, create_time)
  VALUES (v_id, p_bar_gr_id, p_bar_gr_show_item_id, p_create_by, p_use_state_id, p_memo, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
