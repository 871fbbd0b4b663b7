-- Changes a use state; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_qt_use_state(
  p_use_state_id IN NUMBER,
  p_use_state_name IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_can_del IN NUMBER,
  p_modify_by IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM qt_use_state WHERE use_state_name = p_use_state_name AND use_state_id <> p_use_state_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE qt_use_state SET use_state_name = p_use_state_name, place = p_place, memo = p_memo, "key" = p_key, is_show = p_is_show, is_defalt_show = p_is_defalt_show, can_del = p_can_del, modify_by = p_modify_by, modify_time = sysdate, pym = f_pym(p_use_state_name)
   WHERE use_state_id = p_use_state_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
