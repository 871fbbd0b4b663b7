-- Adds a row to tt_gr_report_mdl_dtl.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_gr_report_mdl_dtl(
  p_use_state_id IN NUMBER,
  p_create_by IN NUMBER,
  p_gr_report_mdl_id IN NUMBER,
  p_content_explain IN VARCHAR2,
  p_content IN VARCHAR2,
  p_is_model IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO tt_gr_report_mdl_dtl(gr_report_mdl_dtl_id, use_state_id, create_by, gr_report_mdl_id, content_explain, content, is_model, memo, create_time, place)
  VALUES (seq_tt_gr_report_mdl_dtl.nextval, p_use_state_id, p_create_by, p_gr_report_mdl_id, p_content_explain, p_content, p_is_model, p_memo, sysdate, seq_tt_gr_report_mdl_dtl.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
