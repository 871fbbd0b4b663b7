-- Adds a row to xm_note_type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_note_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_note_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_note_type WHERE note_type_name = p_note_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_xm_note_type.nextval;
  INSERT INTO xm_note_type(note_type_id, create_by, use_state_id, note_type_name, memo, "key", is_defalt_show, can_del, is_show, place, create_time, pym)
  VALUES (v_id, p_create_by, p_use_state_id, p_note_type_name, p_memo, p_key, p_is_defalt_show, p_can_del, p_is_show, v_id, sysdate, f_pym(p_note_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
