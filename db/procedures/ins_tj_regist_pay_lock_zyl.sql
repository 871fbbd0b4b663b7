-- Registers a check-up for a client (the front desk's personal registration) with the first p_count combos
-- of p_com_id_string at the discounts of p_com_dis_string, as ins_tj_regist does, the items carrying the
-- package p_meal_id, and its receivable of p_should_pay; an empty p_barcode takes the new registration id. Gives back the registration id and
-- barcode; E0001 when the barcode is taken, E0002 when the client is missing.
-- p_m_price and p_sel_pay_type have no column in tj_regist.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_regist_pay_lock_zyl(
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
  p_m_price IN NUMBER,
  p_meal_id IN NUMBER,
  p_sel_pay_type IN NUMBER,
  p_flag OUT VARCHAR2,
  p_new_reg_id OUT NUMBER,
  p_new_barcode OUT VARCHAR2)
AS
  n NUMBER(10);
  v_age NUMBER(10);
BEGIN
  p_new_reg_id := 0;
  p_new_barcode := '';
  SELECT count(*) INTO n FROM tj_regist WHERE barcode = p_barcode;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  SELECT count(*), max(timestampdiff(YEAR, birthday, sysdate)) INTO n, v_age FROM kh_client WHERE cid = p_cid;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  SELECT seq_tj_regist.nextval INTO p_new_reg_id FROM dual;
  p_new_barcode := nvl(nullif(p_barcode, ''), '' || p_new_reg_id);
  INSERT INTO tj_regist(reg_id, cid, barcode, check_state_id, trade_type_id, create_by, memo, card_code, discount, reg_age, check_times, place,
                        meal_name, should_pay, book_meal_price, book_discont_price, book_meal_discount, clerk_code, clerk_name, create_time)
  VALUES (p_new_reg_id, p_cid, p_new_barcode, p_check_state_id, p_trade_type_id, p_create_by, p_memo, p_card_code, nvl(p_discount, 1), v_age,
          (SELECT count(*) + 1 FROM tj_regist WHERE cid = p_cid), p_new_reg_id,
          p_meal_name, p_should_pay, p_BOOK_MEAL_PRICE, p_BOOK_DISCONT_PRICE, p_BOOK_MEAL_DISCOUNT, p_clerk_code, p_clerk_name, sysdate);
  INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time) VALUES (seq_tj_reg_time.nextval, p_new_reg_id, p_create_by, p_check_state_id, sysdate);
  tj_person_meal_add(p_new_reg_id, p_com_id_string, p_count, p_com_dis_string, NULL, nullif(p_meal_id, 0), NULL, p_create_by);
  UPDATE tj_person_meal SET meal_name = p_meal_name WHERE reg_id = p_new_reg_id;
  sf_check_pay_add(p_new_reg_id, 1, p_should_pay, p_create_by);
  p_flag := '0';
END;
$$
DELIMITER ;
