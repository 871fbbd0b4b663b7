-- Changes a sex category; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_sex_lst(
  p_sex_id IN NUMBER,
  p_sex IN VARCHAR2,
  p_sex_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_sex_lst WHERE sex_name = p_sex_name AND sex_id <> p_sex_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_sex_lst SET sex = p_sex, sex_name = p_sex_name, memo = p_memo, place = p_place, pym = f_pym(p_sex_name), is_show = p_is_show,
         is_defalt_show = p_is_defalt_show, modify_by = p_modify_by, modify_time = sysdate, use_state_id = p_use_state_id
   WHERE sex_id = p_sex_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
