-- Changes a hazard factor; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_zyb_whys(
  p_tj_zyb_whys_id IN NUMBER,
  p_whys_no IN VARCHAR2,
  p_whys_name IN VARCHAR2,
  p_whys_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_pym IN VARCHAR2,
  p_key IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_create_time IN DATE,
  p_modify_time IN DATE,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_zyb_whys WHERE whys_name = p_whys_name AND tj_zyb_whys_id <> p_tj_zyb_whys_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tj_zyb_whys SET whys_no = p_whys_no, whys_name = p_whys_name, whys_type_id = p_whys_type_id, modify_by = p_modify_by, use_state_id = p_use_state_id,
         pym = nvl(p_pym, f_pym(p_whys_name)), "key" = p_key, place = p_place, memo = p_memo, modify_time = nvl(p_modify_time, sysdate),
         is_show = p_is_show, is_defalt_show = p_is_defalt_show
   WHERE tj_zyb_whys_id = p_tj_zyb_whys_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
