-- Registers an imported check-up with its own registration time and age; E0001 when the barcode is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE imp_ins_tj_regist(
  p_cid IN NUMBER,
  p_barcode IN VARCHAR2,
  p_check_state_id IN NUMBER,
  p_trade_type_id IN NUMBER,
  p_guide_b_state_id IN NUMBER,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_card_code IN VARCHAR2,
  p_discount IN NUMBER,
  p_meal_name IN VARCHAR2,
  p_reg_time IN DATE,
  p_reg_age IN NUMBER,
  p_flag OUT VARCHAR2,
  p_new_reg_id OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  p_new_reg_id := 0;
  SELECT count(*) INTO n FROM tj_regist WHERE barcode = p_barcode;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  p_new_reg_id := seq_tj_regist.nextval;
  INSERT INTO tj_regist(reg_id, cid, barcode, check_state_id, trade_type_id, guide_b_state_id, create_by, memo, card_code, discount, meal_name, reg_age, place, create_time)
  VALUES (p_new_reg_id, p_cid, p_barcode, p_check_state_id, p_trade_type_id, p_guide_b_state_id, p_create_by, p_memo, p_card_code, p_discount, p_meal_name, p_reg_age, p_new_reg_id, p_reg_time);
  INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time) VALUES (seq_tj_reg_time.nextval, p_new_reg_id, p_create_by, p_check_state_id, p_reg_time);
  p_flag := '0';
END;
$$
DELIMITER ;
