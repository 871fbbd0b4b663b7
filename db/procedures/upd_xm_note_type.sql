-- Changes a row of xm_note_type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_note_type(
  p_note_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_note_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_note_type WHERE note_type_name = p_note_type_name AND note_type_id <> p_note_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE xm_note_type SET modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         note_type_name = p_note_type_name,
         memo = p_memo,
         place = p_place,
         "key" = p_key,
         is_defalt_show = p_is_defalt_show,
         can_del = p_can_del,
         is_show = p_is_show,
         modify_time = sysdate,
         pym = f_pym(p_note_type_name)
   WHERE note_type_id = p_note_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
