-- Sets the combos of a barcode group to p_item_id_string (p_count comma-separated combo ids); E0002 when the group is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_or_upd_cx_bar_gr_com(
  p_bar_gr_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_flag OUT VARCHAR2,
  p_item_id_string IN VARCHAR2,
  p_count IN NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM cx_bar_group WHERE bar_gr_id = p_bar_gr_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  v_id := p_bar_gr_id;
  DELETE FROM cx_bar_gr_com WHERE bar_gr_id = v_id;
  FOR i IN 1 .. nvl(p_count, 0) LOOP
    IF length(trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1))) > 0 THEN
      INSERT INTO cx_bar_gr_com(bar_gr_com_id, bar_gr_id, com_id, use_state_id, place, create_by, create_time) VALUES (seq_cx_bar_gr_com.nextval, v_id, trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1)), p_use_state_id, i, p_create_by, sysdate);
    END IF;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
