-- The occupational check-up's personal registration: that of ins_tj_regist_pay_lock_zyl with no package id.
-- p_jclb (check category) and p_jhgl (hazard) have no column in tj_regist.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_regist_zhiye(
  p_cid IN NUMBER,
  p_barcode IN VARCHAR2,
  p_check_state_id IN NUMBER,
  p_trade_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_card_code IN VARCHAR2,
  p_discount IN NUMBER,
  p_com_id_string IN VARCHAR2,
  p_com_dis_string IN VARCHAR2,
  p_count IN NUMBER,
  p_meal_name IN VARCHAR2,
  p_should_pay IN NUMBER,
  p_BOOK_MEAL_PRICE IN NUMBER,
  p_BOOK_DISCONT_PRICE IN NUMBER,
  p_BOOK_MEAL_DISCOUNT IN NUMBER,
  p_clerk_code IN VARCHAR2,
  p_clerk_name IN VARCHAR2,
  p_jclb IN NUMBER,
  p_jhgl IN NUMBER,
  p_flag OUT VARCHAR2,
  p_new_reg_id OUT NUMBER)
AS
  v_barcode VARCHAR2(50);
BEGIN
  ins_tj_regist_pay_lock_zyl(p_cid, p_barcode, p_check_state_id, p_trade_type_id, p_create_by, p_memo, p_card_code, p_discount,
    p_com_id_string, p_com_dis_string, p_count, p_meal_name, p_should_pay, p_BOOK_MEAL_PRICE, p_BOOK_DISCONT_PRICE, p_BOOK_MEAL_DISCOUNT,
    p_clerk_code, p_clerk_name, NULL, NULL, NULL, p_flag, p_new_reg_id, v_barcode);
END;
$$
DELIMITER ;
