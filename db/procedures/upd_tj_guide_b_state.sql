-- Changes a guide-sheet return state; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_guide_b_state(
  p_guide_back_state_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_guide_back_state_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_guide_b_state WHERE guide_back_state_name = p_guide_back_state_name AND guide_back_state_id <> p_guide_back_state_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tj_guide_b_state SET use_state_id = p_use_state_id, modify_by = p_modify_by, guide_back_state_name = p_guide_back_state_name, memo = p_memo, place = p_place, "key" = p_key, is_show = p_is_show, is_defalt_show = p_is_defalt_show, pym = f_pym(p_guide_back_state_name), modify_time = sysdate
   WHERE guide_back_state_id = p_guide_back_state_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
