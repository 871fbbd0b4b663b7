-- Changes a row of tt_ill_reason_m; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tt_ill_reason_m(
  p_ill_reason_m_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_ill_name IN VARCHAR2,
  p_reason IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tt_ill_reason_m WHERE ill_name = p_ill_name AND ill_reason_m_id <> p_ill_reason_m_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tt_ill_reason_m SET modify_by = p_modify_by, use_state_id = p_use_state_id, ill_name = p_ill_name, reason = p_reason, place = p_place, memo = p_memo, modify_time = sysdate
   WHERE ill_reason_m_id = p_ill_reason_m_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
