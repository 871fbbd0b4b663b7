-- Refunds combos: takes them off a registration and lowers the amount to pay by the refund; E0002 when the registration or the combos are missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE tuifeiremoveitem(
  p_cid IN NUMBER,
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_removestr IN VARCHAR2,
  p_removenum IN NUMBER,
  p_pay_kind_id IN NUMBER,
  p_book_meal_price IN NUMBER,
  p_book_discont_price IN NUMBER,
  p_book_meal_discount IN NUMBER,
  p_remove_should_pay IN NUMBER,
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
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  UPDATE tj_regist SET book_meal_price = p_book_meal_price, book_discont_price = p_book_discont_price, book_meal_discount = p_book_meal_discount,
         should_pay = nvl(should_pay, 0) - nvl(p_remove_should_pay, 0), modify_by = p_create_by, modify_time = sysdate
   WHERE reg_id = p_reg_id;
  p_flag := '0';
END;
$$
DELIMITER ;
