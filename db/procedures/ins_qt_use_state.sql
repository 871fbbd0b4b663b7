-- Adds a use state; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_qt_use_state(
  p_use_state_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_can_del IN NUMBER,
  p_create_by IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM qt_use_state WHERE use_state_name = p_use_state_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO qt_use_state(use_state_id, use_state_name, memo, "key", is_show, is_defalt_show, can_del, create_by, place, create_time, pym)
  VALUES (seq_qt_use_state.nextval, p_use_state_name, p_memo, p_key, p_is_show, p_is_defalt_show, p_can_del, p_create_by, seq_qt_use_state.currval, sysdate, f_pym(p_use_state_name));
  p_flag := '0';
END;
$$
DELIMITER ;
