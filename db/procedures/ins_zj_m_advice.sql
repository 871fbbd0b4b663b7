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
BEGIN
  ins_zj_m_advice200117(p_advice_type_id, p_create_by, p_use_state_id, p_item_id, p_familiar_check_result, NULL, p_advice,
    p_memo, p_key, p_flag);
END;
$$
DELIMITER ;
