-- Changes a report; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_bb_report_lst(
  p_report_id IN NUMBER,
  p_report_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_report_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_modify_time IN DATE,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM bb_report_lst WHERE report_name = p_report_name AND report_id <> p_report_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE bb_report_lst SET report_type_id = p_report_type_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         report_name = p_report_name,
         memo = p_memo,
         place = p_place,
         modify_time = p_modify_time
   WHERE report_id = p_report_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
