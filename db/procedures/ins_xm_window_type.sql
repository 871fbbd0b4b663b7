-- Adds a row to xm_window_type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_window_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_window_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_window_type WHERE window_type_name = p_window_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_xm_window_type.nextval;
  INSERT INTO xm_window_type(window_type_id, create_by, use_state_id, window_type_name, memo, "key", can_del, is_show, is_defalt_show, place, create_time, pym)
  VALUES (v_id, p_create_by, p_use_state_id, p_window_type_name, p_memo, p_key, p_can_del, p_is_show, p_is_defalt_show, v_id, sysdate, f_pym(p_window_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
