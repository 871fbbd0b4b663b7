-- Adds a guide-sheet return state; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_guide_b_state(
  p_use_state_id IN NUMBER,
  p_create_by IN NUMBER,
  p_guide_back_state_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_guide_b_state WHERE guide_back_state_name = p_guide_back_state_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tj_guide_b_state(guide_back_state_id, use_state_id, create_by, guide_back_state_name, memo, "key", is_show, is_defalt_show, place, pym, create_time)
  VALUES (seq_tj_guide_b_state.nextval, p_use_state_id, p_create_by, p_guide_back_state_name, p_memo, p_key, p_is_show, p_is_defalt_show, seq_tj_guide_b_state.currval, f_pym(p_guide_back_state_name), sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
