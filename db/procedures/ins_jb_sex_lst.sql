-- Adds a sex category; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_sex_lst(
  p_sex IN VARCHAR2,
  p_sex_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_sex_lst WHERE sex_name = p_sex_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_sex_lst(sex_id, sex, sex_name, memo, place, pym, is_show, is_defalt_show, create_by, create_time, use_state_id)
  VALUES (seq_jb_sex_lst.nextval, p_sex, p_sex_name, p_memo, seq_jb_sex_lst.currval, f_pym(p_sex_name), p_is_show, p_is_defalt_show, p_create_by, sysdate, p_use_state_id);
  p_flag := '0';
END;
$$
DELIMITER ;
