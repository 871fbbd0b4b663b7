-- Changes a barcode group and replaces its combos; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_cx_bar_group_and_item(
  p_bar_gr_id IN NUMBER,
  p_tube_clour_type_id IN NUMBER,
  p_modify_by IN NUMBER,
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
  SELECT count(*) INTO n FROM cx_bar_group WHERE bar_gr_name = p_bar_gr_name AND bar_gr_id <> p_bar_gr_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE cx_bar_group SET tube_clour_type_id = p_tube_clour_type_id, use_state_id = p_use_state_id, bar_gr_type_id = p_bar_gr_type_id, bar_gr_name = p_bar_gr_name, "key" = p_key, place = p_place, memo = p_memo,
         pym = f_pym(p_bar_gr_name), modify_by = p_modify_by, modify_time = sysdate
   WHERE bar_gr_id = p_bar_gr_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  v_id := p_bar_gr_id;
  DELETE FROM cx_bar_gr_com WHERE bar_gr_id = v_id;
  FOR i IN 1 .. nvl(p_count, 0) LOOP
    IF length(trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1))) > 0 THEN
      INSERT INTO cx_bar_gr_com(bar_gr_com_id, bar_gr_id, com_id, use_state_id, place, create_by, create_time) VALUES (seq_cx_bar_gr_com.nextval, v_id, trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1)), p_use_state_id, i, p_modify_by, sysdate);
    END IF;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
