-- Adds a row to xm_person; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_person(
  p_create_by IN NUMBER,
  p_person_name IN VARCHAR2,
  p_person_code IN VARCHAR2,
  p_sex IN VARCHAR2,
  p_age_down IN NUMBER,
  p_age_up IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_memo IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_can_del IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_person WHERE person_name = p_person_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_xm_person.nextval;
  INSERT INTO xm_person(person_id, create_by, person_name, person_code, sex, age_down, age_up, "key", is_show, memo, use_state_id, can_del, is_defalt_show, place, create_time, pym)
  VALUES (v_id, p_create_by, p_person_name, p_person_code, p_sex, p_age_down, p_age_up, p_key, p_is_show, p_memo, p_use_state_id, p_can_del, p_is_defalt_show, v_id, sysdate, f_pym(p_person_name));
  p_flag := '0';
END;
$$
DELIMITER ;
