-- Changes an advice; E0602 when another advice has that check result, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_zj_m_advice_zyb(
  p_m_advice_id IN NUMBER,
  p_advice_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_item_id IN NUMBER,
  p_familiar_check_result IN VARCHAR2,
  p_advicename IN VARCHAR2,
  p_advice IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM zj_m_advice_zyb WHERE item_id = p_item_id AND familiar_check_result = p_familiar_check_result AND m_advice_id <> p_m_advice_id;
  IF n > 0 THEN
    p_flag := 'E0602';
    RETURN;
  END IF;
  UPDATE zj_m_advice_zyb SET advice_type_id = p_advice_type_id, item_id = p_item_id, familiar_check_result = p_familiar_check_result, advicename = p_advicename,
         advice = p_advice, memo = p_memo, place = p_place, "key" = p_key, pym = f_pym(p_familiar_check_result), modify_by = p_modify_by, modify_time = sysdate
   WHERE m_advice_id = p_m_advice_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
