-- Adds a report; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_bb_report_lst(
  p_report_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_report_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM bb_report_lst WHERE report_name = p_report_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO bb_report_lst(report_id, report_type_id, create_by, use_state_id, report_name, memo, place, create_time)
  VALUES (seq_bb_report_lst.nextval, p_report_type_id, p_create_by, p_use_state_id, p_report_name, p_memo, seq_bb_report_lst.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
