-- Adds a row to tt_ill_reason_m; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_ill_reason_m(
  p_create_by IN NUMBER,
  p_ill_name IN VARCHAR2,
  p_reason IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tt_ill_reason_m WHERE ill_name = p_ill_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tt_ill_reason_m(ill_reason_m_id, create_by, ill_name, reason, memo, create_time, place)
  VALUES (seq_tt_ill_reason_m.nextval, p_create_by, p_ill_name, p_reason, p_memo, sysdate, seq_tt_ill_reason_m.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
