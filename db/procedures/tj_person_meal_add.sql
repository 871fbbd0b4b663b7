-- Adds the first p_num combos of the comma-separated p_comstr to a registration's items, each with
-- the discount at the same place of p_disstr (1 when none) and the paid price at the same place of
-- p_paystr (price x discount when none), under the registration's package name, and its items to the check items.
-- A combo already on the registration is left as it is.
DELIMITER $$
CREATE OR REPLACE PROCEDURE tj_person_meal_add(
  p_reg_id IN NUMBER,
  p_comstr IN VARCHAR2,
  p_num IN NUMBER,
  p_disstr IN VARCHAR2,
  p_paystr IN VARCHAR2,
  p_meal_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_create_by IN NUMBER)
AS
  v_com NUMBER(10);
  v_dis NUMBER(12,2);
  v_pay NUMBER(12,2);
  v_price NUMBER(12,2);
  n NUMBER(10);
BEGIN
  FOR i IN 1 .. nvl(p_num, 0) LOOP
    v_com := trim(substring_index(substring_index(p_comstr, ',', i), ',', -1));
    v_dis := nvl(nullif(trim(substring_index(substring_index(p_disstr, ',', i), ',', -1)), ''), 1);
    SELECT count(*) INTO n FROM tj_person_meal WHERE reg_id = p_reg_id AND com_id = v_com;
    IF n = 0 THEN
      SELECT max(com_price) INTO v_price FROM tc_com WHERE com_id = v_com;
      v_pay := nvl(nullif(trim(substring_index(substring_index(p_paystr, ',', i), ',', -1)), ''), nvl(v_price, 0) * v_dis);
      INSERT INTO tj_person_meal(person_meal_id, reg_id, com_id, meal_id, meal_name, price, com_discount, pay_price, memo, create_by, create_time, modify_time)
      SELECT seq_tj_person_meal.nextval, p_reg_id, v_com, p_meal_id, r.meal_name, v_price, v_dis, v_pay, p_memo, p_create_by, sysdate, sysdate FROM tj_regist r WHERE r.reg_id = p_reg_id;
      tj_check_item_add(p_reg_id, v_com, p_create_by);
    END IF;
  END LOOP;
END;
$$
DELIMITER ;
