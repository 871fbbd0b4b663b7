-- Adds a row to tt_ill_sum_m.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_ill_sum_m(
  p_create_by IN NUMBER,
  p_ill_sum_m_type_id IN NUMBER,
  p_content IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  INSERT INTO tt_ill_sum_m(ill_sum_m_id, create_by, ill_sum_m_type_id, content, memo, create_time, place)
  VALUES (seq_tt_ill_sum_m.nextval, p_create_by, p_ill_sum_m_type_id, p_content, p_memo, sysdate, seq_tt_ill_sum_m.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
