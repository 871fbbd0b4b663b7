-- Changes an error detail type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_error_detail_type(
  p_error_detail_type_id IN NUMBER,
  p_error_detail_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_modify_by IN NUMBER,
  p_father IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_error_detail_type WHERE error_detail_type_name = p_error_detail_type_name AND error_detail_type_id <> p_error_detail_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_error_detail_type SET error_detail_type_name = p_error_detail_type_name, memo = p_memo, place = p_place, "key" = p_key, modify_by = p_modify_by, father = p_father, modify_time = sysdate, pym = f_pym(p_error_detail_type_name)
   WHERE error_detail_type_id = p_error_detail_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
