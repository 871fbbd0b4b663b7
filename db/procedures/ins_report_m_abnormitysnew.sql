-- Adds a row to report_m_abnormitys; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_report_m_abnormitysnew(
  p_abnormitys_name IN VARCHAR2,
  p_place IN NUMBER,
  p_pym IN VARCHAR2,
  p_sicken_rate IN NUMBER,
  p_abnormitys_type_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_state IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM report_m_abnormitys WHERE abnormitys_name = p_abnormitys_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO report_m_abnormitys(report_m_abnormitys_id, abnormitys_name, place, pym, sicken_rate, abnormitys_type_id, memo, state)
  VALUES (seq_report_m_abnormitys.nextval, p_abnormitys_name, p_place, f_pym(p_abnormitys_name), p_sicken_rate, p_abnormitys_type_id, p_memo, p_state);
  p_flag := '0';
END;
$$
DELIMITER ;
