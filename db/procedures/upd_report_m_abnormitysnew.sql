-- Changes a row of report_m_abnormitys; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_report_m_abnormitysnew(
  p_report_m_abnormitys_id IN NUMBER,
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
  SELECT count(*) INTO n FROM report_m_abnormitys WHERE abnormitys_name = p_abnormitys_name AND report_m_abnormitys_id <> p_report_m_abnormitys_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE report_m_abnormitys SET abnormitys_name = p_abnormitys_name, place = p_place, pym = f_pym(p_abnormitys_name), sicken_rate = p_sicken_rate, abnormitys_type_id = p_abnormitys_type_id, memo = p_memo, state = p_state
   WHERE report_m_abnormitys_id = p_report_m_abnormitys_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
