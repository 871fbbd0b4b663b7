-- The personal registration of ins_tj_regist_pay_lock_zyl where p_com_price_string (same places as
-- p_com_id_string) gives a combo's price in place of its list price, the paid price being that times its
-- discount, and the registration keeps the ordering doctor and the reimbursement type. p_work_type_id has no
-- column in tj_regist.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_regist_pay_lock_sysy(
  p_cid IN NUMBER,
  p_barcode IN VARCHAR2,
  p_check_state_id IN NUMBER,
  p_trade_type_id IN NUMBER,
  p_work_type_id IN NUMBER,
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
  p_m_price IN NUMBER,
  p_meal_id IN NUMBER,
  p_sel_pay_type IN NUMBER,
  p_flag OUT VARCHAR2,
  p_new_reg_id OUT NUMBER,
  p_new_barcode OUT VARCHAR2,
  p_com_price_string IN VARCHAR2,
  p_doctor_name IN VARCHAR2,
  p_doctor_phone IN VARCHAR2,
  p_baoxiao_type IN VARCHAR2)
AS
  v_price VARCHAR2(50);
BEGIN
  ins_tj_regist_pay_lock_zyl(p_cid, p_barcode, p_check_state_id, p_trade_type_id, p_create_by, p_memo, p_card_code, p_discount,
    p_com_id_string, p_com_dis_string, p_count, p_meal_name, p_should_pay, p_BOOK_MEAL_PRICE, p_BOOK_DISCONT_PRICE, p_BOOK_MEAL_DISCOUNT,
    p_clerk_code, p_clerk_name, p_m_price, p_meal_id, p_sel_pay_type, p_flag, p_new_reg_id, p_new_barcode);
  IF p_flag = '0' THEN
    UPDATE tj_regist SET doctor_name = p_doctor_name, doctor_phone = p_doctor_phone, baoxiao_type = p_baoxiao_type WHERE reg_id = p_new_reg_id;
    FOR i IN 1 .. nvl(p_count, 0) LOOP
      v_price := nullif(trim(f_list_item(p_com_price_string, i)), '');
      IF v_price IS NOT NULL THEN
        UPDATE tj_person_meal SET price = to_number(v_price), pay_price = to_number(v_price) * com_discount
         WHERE reg_id = p_new_reg_id AND com_id = to_number(trim(f_list_item(p_com_id_string, i)));
      END IF;
    END LOOP;
  END IF;
END;
$$
DELIMITER ;
