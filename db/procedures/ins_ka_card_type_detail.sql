-- Adds a member card type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ka_card_type_detail(
  p_create_by IN NUMBER,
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
  p_memo IN VARCHAR2,
  p_card_type_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ka_card_type_detail WHERE card_type_name = p_card_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO ka_card_type_detail(card_type_detail_id, create_by, create_time, use_state_id, is_upgrade_by_score, score_up, score_down,
         is_upgrade_by_num, num_up, num_down, is_upgrace_by_money, money_up, money_down, card_discount, memo, card_type_name, place)
  VALUES (seq_ka_card_type_detail.nextval, p_create_by, sysdate, p_use_state_id, p_is_upgrade_by_score, p_score_up, p_score_down,
         p_is_upgrade_by_num, p_num_up, p_num_down, p_is_upgrace_by_money, p_money_up, p_money_down, p_card_discount, p_memo, p_card_type_name,
         seq_ka_card_type_detail.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
