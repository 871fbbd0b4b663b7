-- As booking_addandremoveitem, with the paid price of each added combo given in p_com_payMPriceStr.
DELIMITER $$
CREATE OR REPLACE PROCEDURE booking_addandremoveitem_sc(
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_addcomstr IN VARCHAR2,
  p_addnum IN NUMBER,
  p_com_discountstr IN VARCHAR2,
  p_com_payMPriceStr IN VARCHAR2,
  p_removestr IN VARCHAR2,
  p_removenum IN NUMBER,
  p_meal_name IN VARCHAR2,
  p_BOOK_MEAL_PRICE IN NUMBER,
  p_BOOK_DISCONT_PRICE IN NUMBER,
  p_BOOK_MEAL_DISCOUNT IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_reg_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  tj_person_meal_remove(p_reg_id, p_removestr, p_removenum, n);
  tj_person_meal_add(p_reg_id, p_addcomstr, p_addnum, p_com_discountstr, p_com_payMPriceStr, NULL, '+', p_create_by);
  UPDATE tj_regist SET meal_name = p_meal_name, book_meal_price = p_BOOK_MEAL_PRICE, book_discont_price = p_BOOK_DISCONT_PRICE,
         book_meal_discount = p_BOOK_MEAL_DISCOUNT, modify_by = p_create_by, modify_time = sysdate
   WHERE reg_id = p_reg_id;
  UPDATE tj_person_meal SET meal_name = p_meal_name WHERE reg_id = p_reg_id;
  p_flag := '0';
END;
$$
DELIMITER ;
