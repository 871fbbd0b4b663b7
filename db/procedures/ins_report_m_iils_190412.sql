-- Adds a row to report_m_iils; -50 when the name is taken, -100 when the number is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_report_m_iils_190412(
  p_ills_name IN VARCHAR2,
  p_place IN NUMBER,
  p_pym IN VARCHAR2,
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
  p_flag OUT VARCHAR2,
  p_ills_number IN VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM report_m_iils WHERE ills_name = p_ills_name;
  IF n > 0 THEN
    p_flag := '-50';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM report_m_iils WHERE ills_number = p_ills_number;
  IF n > 0 THEN
    p_flag := '-100';
    RETURN;
  END IF;
  INSERT INTO report_m_iils(report_m_iils_id, ills_name, place, pym, sicken_rate, ills_type_id, memo, group_use, query_use, excel_use, row_index_man, row_index_woman, advice, jbtype, jbcom, ills_number)
  VALUES (seq_report_m_iils.nextval, p_ills_name, p_place, f_pym(p_ills_name), p_sicken_rate, p_ills_type_id, p_memo, p_group_use, p_query_use, p_excel_use, p_row_index_man, p_row_index_woman, p_Jbjy, p_Jbtype, p_Jbcom, p_ills_number);
  p_flag := '0';
END;
$$
DELIMITER ;
