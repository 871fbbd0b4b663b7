-- Changes a client origin; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_origin(
  p_origin_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_origin_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_origin WHERE origin_name = p_origin_name AND origin_id <> p_origin_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tj_origin SET modify_by = p_modify_by, use_state_id = p_use_state_id, origin_name = p_origin_name, memo = p_memo, place = p_place, "key" = p_key, can_del = p_can_del, is_show = p_is_show, is_defalt_show = p_is_defalt_show, pym = f_pym(p_origin_name), modify_time = sysdate
   WHERE origin_id = p_origin_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
