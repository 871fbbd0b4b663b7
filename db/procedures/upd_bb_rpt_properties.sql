-- Changes a property of a report; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_bb_rpt_properties(
  p_properties_id IN NUMBER,
  p_report_id IN NUMBER,
  p_report_prop_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_modify_time IN DATE,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE bb_rpt_properties SET report_id = p_report_id,
         report_prop_type_id = p_report_prop_type_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         memo = p_memo,
         place = p_place,
         modify_time = p_modify_time
   WHERE properties_id = p_properties_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
