-- Changes a row of tt_gr_report_mdl, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tt_gr_report_mdl(
  p_gr_report_mdl_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_cover_title IN VARCHAR2,
  p_cover_content IN VARCHAR2,
  p_is_show_time IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE tt_gr_report_mdl SET modify_by = p_modify_by, use_state_id = p_use_state_id, cover_title = p_cover_title, cover_content = p_cover_content, is_show_time = p_is_show_time, memo = p_memo, place = p_place, modify_time = sysdate
   WHERE gr_report_mdl_id = p_gr_report_mdl_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
