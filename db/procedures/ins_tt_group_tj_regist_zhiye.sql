-- The occupational group registration: that of ins_tt_Group_tj_regist_1; p_jclb (check category) and p_jhgl (years
-- exposed to the hazard) go to the registration's occupational record.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_Group_tj_regist_Zhiye(
  p_gr_batch_id IN NUMBER,
  p_cid IN NUMBER,
  p_barcode IN VARCHAR2,
  p_trade_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_card_code IN VARCHAR2,
  p_discount IN NUMBER,
  p_com_id_string IN VARCHAR2,
  p_com_discountstr IN VARCHAR2,
  p_count IN NUMBER,
  p_meal_name IN VARCHAR2,
  p_should_pay IN NUMBER,
  p_clerk_code IN VARCHAR2,
  p_clerk_name IN VARCHAR2,
  p_BOOK_MEAL_PRICE IN NUMBER,
  p_BOOK_DISCONT_PRICE IN NUMBER,
  p_BOOK_MEAL_DISCOUNT IN NUMBER,
  p_jclb IN NUMBER,
  p_jhgl IN NUMBER,
  p_flag OUT VARCHAR2,
  p_new_reg_id OUT NUMBER,
  p_SF_GR_PAYID IN NUMBER)
AS
BEGIN
  ins_tt_Group_tj_regist_1(p_gr_batch_id, p_cid, p_barcode, p_trade_type_id, p_create_by, p_memo, p_card_code, p_discount,
    p_com_id_string, p_com_discountstr, p_count, p_meal_name, p_should_pay, p_clerk_code, p_clerk_name, p_BOOK_MEAL_PRICE,
    p_BOOK_DISCONT_PRICE, p_BOOK_MEAL_DISCOUNT, p_flag, p_new_reg_id, p_SF_GR_PAYID);
  IF p_flag = '0' THEN
    INSERT INTO kh_client_zyb (id, regid, check_type, harmfulyears) VALUES (seq_kh_client_zyb.nextval, p_new_reg_id, p_jclb, p_jhgl);
  END IF;
END;
$$
DELIMITER ;
