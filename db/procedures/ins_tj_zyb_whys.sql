-- Adds a hazard factor; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_zyb_whys(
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
  SELECT count(*) INTO n FROM tj_zyb_whys WHERE whys_name = p_whys_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tj_zyb_whys(tj_zyb_whys_id, whys_no, whys_name, whys_type_id, create_by, modify_by, use_state_id, pym, "key", place, memo, create_time, modify_time, is_show, is_defalt_show)
  VALUES (seq_tj_zyb_whys.nextval, p_whys_no, p_whys_name, p_whys_type_id, p_create_by, p_modify_by, p_use_state_id, nvl(p_pym, f_pym(p_whys_name)), p_key, p_place, p_memo,
          nvl(p_create_time, sysdate), p_modify_time, p_is_show, p_is_defalt_show);
  p_flag := '0';
END;
$$
DELIMITER ;
