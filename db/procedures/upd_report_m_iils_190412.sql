-- Changes a row of report_m_iils; -50 when the name is taken, -100 when the number is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_report_m_iils_190412(
  p_report_m_iils_id IN NUMBER,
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
  p_ills_number IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM report_m_iils WHERE ills_name = p_ills_name AND report_m_iils_id <> p_report_m_iils_id;
  IF n > 0 THEN
    p_flag := '-50';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM report_m_iils WHERE ills_number = p_ills_number AND report_m_iils_id <> p_report_m_iils_id;
  IF n > 0 THEN
    p_flag := '-100';
    RETURN;
  END IF;
  UPDATE report_m_iils SET ills_name = p_ills_name, place = p_place, pym = f_pym(p_ills_name), sicken_rate = p_sicken_rate, ills_type_id = p_ills_type_id, memo = p_memo, group_use = p_group_use, query_use = p_query_use, excel_use = p_excel_use, row_index_man = p_row_index_man, row_index_woman = p_row_index_woman, advice = p_Jbjy, jbtype = p_Jbtype, jbcom = p_Jbcom, ills_number = p_ills_number
   WHERE report_m_iils_id = p_report_m_iils_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
