-- Adds a nation; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_kh_nation_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_nation_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_nation_type WHERE nation_type_name = p_nation_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO kh_nation_type(nation_type_id, create_by, create_time, use_state_id, nation_type_name, memo, place, pym, "key", is_defalt_show, is_show, can_del)
  VALUES (seq_kh_nation_type.nextval, p_create_by, sysdate, p_use_state_id, p_nation_type_name, p_memo, seq_kh_nation_type.currval, f_pym(p_nation_type_name), p_key, p_is_defalt_show, p_is_show, p_can_del);
  p_flag := '0';
END;
$$
DELIMITER ;
