-- As ins_tt_addandremoveitem, with the pay type and group batch of the change.
DELIMITER $$
CREATE OR REPLACE PROCEDURE Ins_tt_AddAndRemoveItem_pay(
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_Add_money IN NUMBER,
  p_remove_money IN NUMBER,
  p_addcomstr IN VARCHAR2,
  p_addnum IN NUMBER,
  p_removestr IN VARCHAR2,
  p_removenum IN NUMBER,
  p_BOOK_MEAL_PRICE IN NUMBER,
  p_BOOK_DISCONT_PRICE IN NUMBER,
  p_BOOK_MEAL_DISCOUNT IN NUMBER,
  p_meal_name IN VARCHAR2,
  p_Add_SF_GR_PAYID IN VARCHAR2,
  p_Rmove_SF_GR_PAYID IN VARCHAR2,
  p_BOOK_COM_DISCOUNT IN NUMBER,
  p_add_init_price IN NUMBER,
  p_sub_init_price IN NUMBER,
  p_sel_pay_type IN NUMBER,
  p_group_grbatch IN NUMBER,
  p_group_name IN VARCHAR2,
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
  tj_person_meal_add(p_reg_id, p_addcomstr, p_addnum, p_BOOK_COM_DISCOUNT, NULL, NULL, '+', p_create_by);
  UPDATE tj_regist SET meal_name = p_meal_name, book_meal_price = p_BOOK_MEAL_PRICE, book_discont_price = p_BOOK_DISCONT_PRICE,
         book_meal_discount = p_BOOK_MEAL_DISCOUNT, book_com_discount = p_BOOK_COM_DISCOUNT,
         should_pay = nvl(should_pay, 0) + nvl(p_Add_money, 0) - nvl(p_remove_money, 0), modify_by = p_create_by, modify_time = sysdate
   WHERE reg_id = p_reg_id;
  UPDATE tj_person_meal SET meal_name = p_meal_name WHERE reg_id = p_reg_id;
  IF nvl(to_number(nullif(p_Add_SF_GR_PAYID, '')), 0) = 0 THEN
    sf_check_pay_add(p_reg_id, 3, p_Add_money, p_create_by);
  END IF;
  tj_regist_pay_set(p_reg_id);
  p_flag := '0';
END;
$$
DELIMITER ;
