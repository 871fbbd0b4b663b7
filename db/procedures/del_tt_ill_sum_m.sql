-- Deletes a row of tt_ill_sum_m, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tt_ill_sum_m(
  p_ill_sum_m_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM tt_ill_sum_m WHERE ill_sum_m_id = p_ill_sum_m_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
