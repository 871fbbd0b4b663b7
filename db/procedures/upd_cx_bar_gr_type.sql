-- Changes a row of cx_bar_gr_type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_cx_bar_gr_type(
  p_bar_gr_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_bar_rule_type_id IN NUMBER,
  p_bar_gr_type_name IN VARCHAR2,
  p_bar_width IN NUMBER,
  p_bar_height IN NUMBER,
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
  SELECT count(*) INTO n FROM cx_bar_gr_type WHERE bar_gr_type_name = p_bar_gr_type_name AND bar_gr_type_id <> p_bar_gr_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE cx_bar_gr_type SET modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         bar_rule_type_id = p_bar_rule_type_id,
         bar_gr_type_name = p_bar_gr_type_name,
         bar_width = p_bar_width,
         bar_height = p_bar_height,
         memo = p_memo,
         place = p_place,
         "key" = p_key,
         can_del = p_can_del,
         is_show = p_is_show,
         is_defalt_show = p_is_defalt_show,
         modify_time = sysdate,
         pym = f_pym(p_bar_gr_type_name)
   WHERE bar_gr_type_id = p_bar_gr_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
