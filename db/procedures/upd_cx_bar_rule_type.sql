-- Changes a row of cx_bar_rule_type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_cx_bar_rule_type(
  p_bar_rule_type_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_bar_rule_type_name IN VARCHAR2,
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
  SELECT count(*) INTO n FROM cx_bar_rule_type WHERE bar_rule_type_name = p_bar_rule_type_name AND bar_rule_type_id <> p_bar_rule_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE cx_bar_rule_type SET use_state_id = p_use_state_id,
         modify_by = p_modify_by,
         bar_rule_type_name = p_bar_rule_type_name,
         memo = p_memo,
         place = p_place,
         "key" = p_key,
         can_del = p_can_del,
         is_show = p_is_show,
         is_defalt_show = p_is_defalt_show,
         modify_time = sysdate,
         pym = f_pym(p_bar_rule_type_name)
   WHERE bar_rule_type_id = p_bar_rule_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
