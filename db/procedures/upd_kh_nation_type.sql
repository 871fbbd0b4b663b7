-- Changes a nation; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_kh_nation_type(
  p_nation_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_nation_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_nation_type WHERE nation_type_name = p_nation_type_name AND nation_type_id <> p_nation_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE kh_nation_type SET modify_by = p_modify_by, modify_time = sysdate, use_state_id = p_use_state_id, nation_type_name = p_nation_type_name, memo = p_memo,
         place = p_place, pym = f_pym(p_nation_type_name), "key" = p_key, is_defalt_show = p_is_defalt_show, is_show = p_is_show, can_del = p_can_del
   WHERE nation_type_id = p_nation_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
