-- Registers a client into a group batch (check state 23, 登记, with its time) with the combos of p_com_id_string (ids joined by ","), and gives back
-- the new registration id; E0002 when the batch is missing, E0001 when the client is in it already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_group_tj_regist(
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
  n NUMBER(10);
  v_com VARCHAR2(50);
  i NUMBER(10) := 1;
BEGIN
  p_new_reg_id := 0;
  SELECT count(*) INTO n FROM tt_gr_batch WHERE gr_batch_id = p_gr_batch_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM tt_gr_batchl_reg x JOIN tj_regist r ON r.reg_id = x.reg_id WHERE x.gr_batch_id = p_gr_batch_id AND r.cid = p_cid;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  p_new_reg_id := seq_tj_regist.nextval;
  INSERT INTO tj_regist(reg_id, cid, barcode, check_state_id, trade_type_id, create_by, memo, card_code, discount, meal_name, should_pay, clerk_code, clerk_name,
         book_meal_price, book_discont_price, book_meal_discount, reg_age, place, create_time)
  VALUES (p_new_reg_id, p_cid, nvl(nullif(p_barcode, ''), '' || p_new_reg_id), 23, p_trade_type_id, p_create_by, p_memo, p_card_code, p_discount,
         p_meal_name, p_should_pay, p_clerk_code, p_clerk_name, p_BOOK_MEAL_PRICE, p_BOOK_DISCONT_PRICE, p_BOOK_MEAL_DISCOUNT,
         (SELECT max(timestampdiff(YEAR, birthday, sysdate)) FROM kh_client WHERE cid = p_cid), p_new_reg_id, sysdate);
  INSERT INTO tt_gr_batchl_reg(gr_batch_id, reg_id, modify_by) VALUES (p_gr_batch_id, p_new_reg_id, p_create_by);
  INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time) VALUES (seq_tj_reg_time.nextval, p_new_reg_id, p_create_by, 23, sysdate);
  LOOP
    v_com := f_list_item(p_com_id_string, i);
    EXIT WHEN v_com IS NULL;
    IF nullif(trim(v_com), '') IS NOT NULL THEN
      INSERT INTO tj_person_meal(person_meal_id, reg_id, com_id, meal_id, meal_name, price, com_discount, pay_price, create_by, create_time)
      SELECT seq_tj_person_meal.nextval, p_new_reg_id, c.com_id, NULL, p_meal_name, c.com_price, p_discount, c.com_price * p_discount, p_create_by, sysdate
        FROM tc_com c WHERE c.com_id = to_number(trim(v_com));
      tj_check_item_add(p_new_reg_id, to_number(trim(v_com)), p_create_by);
    END IF;
    i := i + 1;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
