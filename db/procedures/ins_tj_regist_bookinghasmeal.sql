-- Registers a booked check-up (check state 23, 登记; a booking is 22, 预约) with its package prices and the amount to pay, for which its receivable opens; E0002 when the booking is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_regist_bookinghasmeal(
  p_create_by IN NUMBER,
  p_card_code IN VARCHAR2,
  p_discount IN NUMBER,
  p_BOOK_MEAL_PRICE IN NUMBER,
  p_BOOK_DISCONT_PRICE IN NUMBER,
  p_BOOK_MEAL_DISCOUNT IN NUMBER,
  p_should_pay IN NUMBER,
  p_reg_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_regist SET check_state_id = 23, card_code = p_card_code, discount = p_discount, book_meal_price = p_BOOK_MEAL_PRICE,
         book_discont_price = p_BOOK_DISCONT_PRICE, book_meal_discount = p_BOOK_MEAL_DISCOUNT, should_pay = p_should_pay,
         modify_by = p_create_by, modify_time = sysdate
   WHERE reg_id = p_reg_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time) VALUES (seq_tj_reg_time.nextval, p_reg_id, p_create_by, 23, sysdate);
  sf_check_pay_add(p_reg_id, 1, p_should_pay, p_create_by);
  p_flag := '0';
END;
$$
DELIMITER ;
