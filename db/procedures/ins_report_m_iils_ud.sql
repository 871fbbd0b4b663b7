-- Adds a row to report_m_iils; -50 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_report_m_iils_ud(
  p_ills_code IN VARCHAR2,
  p_ills_name IN VARCHAR2,
  p_sicken_rate IN NUMBER,
  p_ills_type_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_group_use IN NUMBER,
  p_query_use IN NUMBER,
  p_excel_use IN NUMBER,
  p_row_index_man IN NUMBER,
  p_row_index_woman IN NUMBER,
  p_Jbjy IN VARCHAR2,
  p_Jbtype IN VARCHAR2,
  p_Jbcom IN VARCHAR2,
  p_Ills_Explain IN VARCHAR2,
  p_ills_reason IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM report_m_iils WHERE ills_name = p_ills_name;
  IF n > 0 THEN
    p_flag := '-50';
    RETURN;
  END IF;
  INSERT INTO report_m_iils(report_m_iils_id, ills_code, ills_name, sicken_rate, ills_type_id, memo, group_use, query_use, excel_use, row_index_man, row_index_woman, advice, jbtype, jbcom, ills_explain, ills_reason, place, pym)
  VALUES (seq_report_m_iils.nextval, p_ills_code, p_ills_name, p_sicken_rate, p_ills_type_id, p_memo, p_group_use, p_query_use, p_excel_use, p_row_index_man, p_row_index_woman, p_Jbjy, p_Jbtype, p_Jbcom, p_Ills_Explain, p_ills_reason, seq_report_m_iils.currval, f_pym(p_ills_name));
  p_flag := '0';
END;
$$
DELIMITER ;
