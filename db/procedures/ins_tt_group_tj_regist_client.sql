-- The group registration of ins_tt_group_tj_regist, under the name the client-side registration calls.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_Group_tj_regist_Client(
  p_gr_batch_id IN NUMBER,
  p_cid IN NUMBER,
  p_barcode IN VARCHAR2,
  p_trade_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_card_code IN VARCHAR2,
  p_discount IN NUMBER,
  p_com_id_string IN VARCHAR2,
  p_count IN NUMBER,
  p_meal_name IN VARCHAR2,
  p_should_pay IN NUMBER,
  p_clerk_code IN VARCHAR2,
  p_clerk_name IN VARCHAR2,
  p_BOOK_MEAL_PRICE IN NUMBER,
  p_BOOK_DISCONT_PRICE IN NUMBER,
  p_BOOK_MEAL_DISCOUNT IN NUMBER,
  p_flag OUT VARCHAR2,
  p_new_reg_id OUT NUMBER,
  p_SF_GR_PAYID IN NUMBER)
AS
BEGIN
  ins_tt_group_tj_regist(p_gr_batch_id, p_cid, p_barcode, p_trade_type_id, p_create_by, p_memo, p_card_code, p_discount,
    p_com_id_string, p_count, p_meal_name, p_should_pay, p_clerk_code, p_clerk_name, p_BOOK_MEAL_PRICE, p_BOOK_DISCONT_PRICE,
    p_BOOK_MEAL_DISCOUNT, p_flag, p_new_reg_id, p_SF_GR_PAYID);
END;
$$
DELIMITER ;
