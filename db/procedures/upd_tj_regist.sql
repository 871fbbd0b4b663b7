-- Changes a registration; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_regist(
  p_reg_id IN NUMBER,
  p_check_state_id IN NUMBER,
  p_print_state_id IN NUMBER,
  p_auditing_state_id IN NUMBER,
  p_trade_type_id IN NUMBER,
  p_guide_b_state_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_check_times IN NUMBER,
  p_discount IN NUMBER,
  p_print_times IN NUMBER,
  p_reg_age IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_card_code IN VARCHAR2,
  p_arrange_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_regist SET check_state_id = p_check_state_id, print_state_id = p_print_state_id, auditing_state_id = p_auditing_state_id,
         trade_type_id = p_trade_type_id, guide_b_state_id = p_guide_b_state_id, modify_by = p_modify_by, check_times = p_check_times,
         discount = p_discount, print_times = p_print_times, reg_age = p_reg_age, place = p_place, memo = p_memo, card_code = p_card_code,
         arrange_id = p_arrange_id, modify_time = sysdate
   WHERE reg_id = p_reg_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
