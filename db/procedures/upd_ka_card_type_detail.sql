-- Changes a member card type; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ka_card_type_detail(
  p_card_type_detail_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_is_upgrade_by_score IN NUMBER,
  p_score_up IN NUMBER,
  p_score_down IN NUMBER,
  p_is_upgrade_by_num IN NUMBER,
  p_num_up IN NUMBER,
  p_num_down IN NUMBER,
  p_is_upgrace_by_money IN NUMBER,
  p_money_up IN NUMBER,
  p_money_down IN NUMBER,
  p_card_discount IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_card_type_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ka_card_type_detail WHERE card_type_name = p_card_type_name AND card_type_detail_id <> p_card_type_detail_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE ka_card_type_detail SET modify_by = p_modify_by, modify_time = sysdate, use_state_id = p_use_state_id,
         is_upgrade_by_score = p_is_upgrade_by_score, score_up = p_score_up, score_down = p_score_down,
         is_upgrade_by_num = p_is_upgrade_by_num, num_up = p_num_up, num_down = p_num_down, is_upgrace_by_money = p_is_upgrace_by_money,
         money_up = p_money_up, money_down = p_money_down, card_discount = p_card_discount, place = p_place, memo = p_memo, card_type_name = p_card_type_name
   WHERE card_type_detail_id = p_card_type_detail_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
