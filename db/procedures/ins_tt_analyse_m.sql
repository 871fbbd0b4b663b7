-- Adds a row to tt_analyse_m.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_analyse_m(
  p_create_by IN NUMBER,
  p_analyse_m_type_id IN NUMBER,
  p_content IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO tt_analyse_m(ill_analyse_m_id, create_by, analyse_m_type_id, content, memo, create_time, place)
  VALUES (seq_tt_analyse_m.nextval, p_create_by, p_analyse_m_type_id, p_content, p_memo, sysdate, seq_tt_analyse_m.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
