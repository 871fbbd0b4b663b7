-- Adds a row to tt_gr_report_mdl.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_gr_report_mdl(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_cover_title IN VARCHAR2,
  p_cover_content IN VARCHAR2,
  p_is_show_time IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO tt_gr_report_mdl(gr_report_mdl_id, create_by, use_state_id, cover_title, cover_content, is_show_time, memo, create_time, place)
  VALUES (seq_tt_gr_report_mdl.nextval, p_create_by, p_use_state_id, p_cover_title, p_cover_content, p_is_show_time, p_memo, sysdate, seq_tt_gr_report_mdl.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
