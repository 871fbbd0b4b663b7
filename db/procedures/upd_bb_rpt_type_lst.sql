-- Changes a report type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_bb_rpt_type_lst(
  p_report_type_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_report_type_name IN VARCHAR2,
  p_modify_by IN NUMBER,
  p_father IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_pym IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_modify_time IN DATE,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM bb_rpt_type_lst WHERE report_type_name = p_report_type_name AND report_type_id <> p_report_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE bb_rpt_type_lst SET use_state_id = p_use_state_id,
         report_type_name = p_report_type_name,
         modify_by = p_modify_by,
         father = p_father,
         place = p_place,
         memo = p_memo,
         pym = nvl(p_pym, f_pym(p_report_type_name)),
         "key" = p_key,
         can_del = p_can_del,
         is_show = p_is_show,
         is_defalt_show = p_is_defalt_show,
         modify_time = p_modify_time
   WHERE report_type_id = p_report_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
