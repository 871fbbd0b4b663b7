-- The group registration of ins_tt_Group_tj_regist_200609; the registration keeps the ordering doctor and the
-- reimbursement type.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_Group_tj_regist_sysy(
  p_gr_batch_id IN NUMBER,
  p_cid IN NUMBER,
  p_barcode IN VARCHAR2,
  p_trade_type_id IN NUMBER,
  p_work_type_id IN NUMBER,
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
  p_flag OUT VARCHAR2,
  p_new_reg_id OUT NUMBER,
  p_new_barcode OUT VARCHAR2,
  p_SF_GR_PAYID IN NUMBER,
  p_m_price IN NUMBER,
  p_meal_id IN NUMBER,
  p_sel_pay_type IN NUMBER,
  p_com_price_string IN VARCHAR2,
  p_regInGroupId IN NUMBER,
  p_doctor_name IN VARCHAR2,
  p_doctor_phone IN VARCHAR2,
  p_baoxiao_type IN VARCHAR2)
AS
BEGIN
  ins_tt_Group_tj_regist_200609(p_gr_batch_id, p_cid, p_barcode, p_trade_type_id, p_work_type_id, p_create_by, p_memo, p_card_code, p_discount,
    p_com_id_string, p_com_discountstr, p_count, p_meal_name, p_should_pay, p_clerk_code, p_clerk_name, p_BOOK_MEAL_PRICE,
    p_BOOK_DISCONT_PRICE, p_BOOK_MEAL_DISCOUNT, p_flag, p_new_reg_id, p_new_barcode, p_SF_GR_PAYID, p_m_price, p_meal_id,
    p_sel_pay_type, p_com_price_string, p_regInGroupId);
  IF p_flag = '0' THEN
    UPDATE tj_regist SET doctor_name = p_doctor_name, doctor_phone = p_doctor_phone, baoxiao_type = p_baoxiao_type WHERE reg_id = p_new_reg_id;
  END IF;
END;
$$
DELIMITER ;
