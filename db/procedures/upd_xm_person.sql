-- Changes a row of xm_person; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_person(
  p_person_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_person_name IN VARCHAR2,
  p_person_code IN VARCHAR2,
  p_sex IN VARCHAR2,
  p_age_down IN NUMBER,
  p_age_up IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_use_state_id IN NUMBER,
  p_can_del IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_person WHERE person_name = p_person_name AND person_id <> p_person_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE xm_person SET modify_by = p_modify_by,
         person_name = p_person_name,
         person_code = p_person_code,
         sex = p_sex,
         age_down = p_age_down,
         age_up = p_age_up,
         "key" = p_key,
         is_show = p_is_show,
         memo = p_memo,
         place = p_place,
         use_state_id = p_use_state_id,
         can_del = p_can_del,
         is_defalt_show = p_is_defalt_show,
         modify_time = sysdate,
         pym = f_pym(p_person_name)
   WHERE person_id = p_person_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
