-- Adds a row to cx_bar_gr_show_item; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_cx_bar_gr_show_item(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_bar_gr_show_item_name IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM cx_bar_gr_show_item WHERE bar_gr_show_item_name = p_bar_gr_show_item_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_cx_bar_gr_show_item.nextval;
  INSERT INTO cx_bar_gr_show_item(bar_gr_show_item_id, create_by, use_state_id, bar_gr_show_item_name, place, memo, create_time, pym)
  VALUES (v_id, p_create_by, p_use_state_id, p_bar_gr_show_item_name, p_place, p_memo, sysdate, f_pym(p_bar_gr_show_item_name));
  p_flag := '0';
END;
$$
DELIMITER ;
