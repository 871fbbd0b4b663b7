-- Changes a row of tt_analyse_m, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tt_analyse_m(
  p_ill_analyse_m_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_analyse_m_type_id IN NUMBER,
  p_content IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE tt_analyse_m SET modify_by = p_modify_by, use_state_id = p_use_state_id, analyse_m_type_id = p_analyse_m_type_id, content = p_content, place = p_place, memo = p_memo, modify_time = sysdate
   WHERE ill_analyse_m_id = p_ill_analyse_m_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
