-- Changes an error detail type (pym given); E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_error_detail_type_lst(
  p_error_detail_type_name IN VARCHAR2,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_pym IN VARCHAR2,
  p_modify_by IN NUMBER,
  p_place IN NUMBER,
  p_error_detail_type_id IN NUMBER,
  p_flag OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_error_detail_type WHERE error_detail_type_name = p_error_detail_type_name AND error_detail_type_id <> p_error_detail_type_id;
  IF n > 0 THEN
    p_flag := 1;
    RETURN;
  END IF;
  UPDATE jb_error_detail_type SET error_detail_type_name = p_error_detail_type_name, father = p_father, memo = p_memo, pym = p_pym, modify_by = p_modify_by, place = p_place, modify_time = sysdate
   WHERE error_detail_type_id = p_error_detail_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 1;
    RETURN;
  END IF;
  p_flag := 0;
END;
$$
DELIMITER ;
