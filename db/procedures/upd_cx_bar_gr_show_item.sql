-- Changes a row of cx_bar_gr_show_item; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_cx_bar_gr_show_item(
  p_bar_gr_show_item_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_bar_gr_show_item_name IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_modify_time IN DATE,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM cx_bar_gr_show_item WHERE bar_gr_show_item_name = p_bar_gr_show_item_name AND bar_gr_show_item_id <> p_bar_gr_show_item_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE cx_bar_gr_show_item SET modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         bar_gr_show_item_name = p_bar_gr_show_item_name,
         place = p_place,
         memo = p_memo,
         modify_time = p_modify_time,
         pym = f_pym(p_bar_gr_show_item_name)
   WHERE bar_gr_show_item_id = p_bar_gr_show_item_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
