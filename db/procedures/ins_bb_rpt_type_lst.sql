-- Adds a report type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_bb_rpt_type_lst(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_report_type_name IN VARCHAR2,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_pym IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM bb_rpt_type_lst WHERE report_type_name = p_report_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO bb_rpt_type_lst(report_type_id, create_by, use_state_id, report_type_name, father, memo, pym, "key", can_del, is_show, is_defalt_show, place, create_time)
  VALUES (seq_bb_rpt_type_lst.nextval, p_create_by, p_use_state_id, p_report_type_name, p_father, p_memo, nvl(p_pym, f_pym(p_report_type_name)), p_key, p_can_del, p_is_show, p_is_defalt_show, seq_bb_rpt_type_lst.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
