-- Adds a barcode group with its combos (p_item_id_string: p_count comma-separated combo ids); E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_cx_bar_group_and_item(
  p_tube_clour_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_bar_gr_type_id IN NUMBER,
  p_bar_gr_name IN VARCHAR2,
  p_key IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_item_id_string IN VARCHAR2,
  p_count IN NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM cx_bar_group WHERE bar_gr_name = p_bar_gr_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_cx_bar_group.nextval;
  INSERT INTO cx_bar_group(bar_gr_id, tube_clour_type_id, use_state_id, bar_gr_type_id, bar_gr_name, "key", place, memo, pym, create_by, create_time)
  VALUES (v_id, p_tube_clour_type_id, p_use_state_id, p_bar_gr_type_id, p_bar_gr_name, p_key, p_place, p_memo, f_pym(p_bar_gr_name), p_create_by, sysdate);
  FOR i IN 1 .. nvl(p_count, 0) LOOP
    IF length(trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1))) > 0 THEN
      INSERT INTO cx_bar_gr_com(bar_gr_com_id, bar_gr_id, com_id, use_state_id, place, create_by, create_time) VALUES (seq_cx_bar_gr_com.nextval, v_id, trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1)), p_use_state_id, i, p_create_by, sysdate);
    END IF;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
