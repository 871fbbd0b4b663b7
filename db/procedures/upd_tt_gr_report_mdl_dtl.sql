-- Changes a row of tt_gr_report_mdl_dtl, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tt_gr_report_mdl_dtl(
  p_gr_report_mdl_dtl_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_gr_report_mdl_id IN NUMBER,
  p_content_explain IN VARCHAR2,
  p_content IN VARCHAR2,
  p_is_model IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE tt_gr_report_mdl_dtl SET use_state_id = p_use_state_id, modify_by = p_modify_by, gr_report_mdl_id = p_gr_report_mdl_id, content_explain = p_content_explain, content = p_content, is_model = p_is_model, place = p_place, memo = p_memo, modify_time = sysdate
   WHERE gr_report_mdl_dtl_id = p_gr_report_mdl_dtl_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
