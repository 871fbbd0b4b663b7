-- Adds a property of a report.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_bb_rpt_properties(
  report_id IN NUMBER,
  p_report_prop_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_create_time IN DATE,
  p_modify_time IN DATE,
  p_properties_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO bb_rpt_properties(properties_id, report_id, report_prop_type_id, create_by, use_state_id, memo, place, create_time)
  VALUES (seq_bb_rpt_properties.nextval, report_id, p_report_prop_type_id, p_create_by, p_use_state_id, p_memo, seq_bb_rpt_properties.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
