-- Adds an advice for a check result of a department; E0602 when that result already has one.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_zj_m_advice(
  p_advice_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_item_id IN NUMBER,
  p_familiar_check_result IN VARCHAR2,
  p_advice IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM zj_m_advice WHERE item_id = p_item_id AND familiar_check_result = p_familiar_check_result;
  IF n > 0 THEN
    p_flag := 'E0602';
    RETURN;
  END IF;
  INSERT INTO zj_m_advice(m_advice_id, advice_type_id, item_id, familiar_check_result, advicename, advice, memo, "key", use_state_id, create_by, create_time, place, pym)
  VALUES (seq_zj_m_advice.nextval, p_advice_type_id, p_item_id, p_familiar_check_result, NULL, p_advice, p_memo, p_key, p_use_state_id, p_create_by, sysdate, seq_zj_m_advice.currval, f_pym(p_familiar_check_result));
  p_flag := '0';
END;
$$
DELIMITER ;
