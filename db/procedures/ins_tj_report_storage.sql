-- Requests storage of a registration's report (state 0, not yet stored); E0701 when it was already requested.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_report_storage(
  p_reg_id IN NUMBER,
  p_req_oper IN VARCHAR2,
  p_req_name IN VARCHAR2,
  p_reg_time IN DATE,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_report_storage WHERE reg_id = p_reg_id;
  IF n > 0 THEN
    p_flag := 'E0701';
    RETURN;
  END IF;
  INSERT INTO tj_report_storage(storage_id, reg_id, report_state, req_oper, req_name, reg_time, req_time)
  VALUES (seq_tj_report_storage.nextval, p_reg_id, 0, p_req_oper, p_req_name, p_reg_time, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
