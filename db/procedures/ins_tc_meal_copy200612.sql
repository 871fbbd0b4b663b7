-- Copies a package with its combos under the name "<name>_复制"; E0002 when it is missing, E0001 when the copy name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tc_meal_copy200612(
  p_meal_id IN NUMBER,
  p_workid IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_meal WHERE meal_name IN (SELECT meal_name || '_复制' FROM tc_meal WHERE meal_id = p_meal_id);
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_tc_meal.nextval;
  INSERT INTO tc_meal(meal_id, meal_type_id, meal_name, price, s_price, discount, m_price, applysex, is_usedate, usedate_start, usedate_end, trade_type_id, use_state_id, memo, place, pym, "key", is_web, can_modify, is_recommend, age_start, age_end, marriage_type_id, client_class_id, m_discount, free_quota, create_by, create_time)
  SELECT v_id, meal_type_id, meal_name || '_复制', price, s_price, discount, m_price, applysex, is_usedate, usedate_start, usedate_end, trade_type_id, use_state_id, memo, v_id, pym, "key", is_web, can_modify, is_recommend, age_start, age_end, marriage_type_id, client_class_id, m_discount, free_quota, p_workid, sysdate
    FROM tc_meal WHERE meal_id = p_meal_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tc_meal_com(meal_com_id, meal_id, com_id, use_state_id, memo, place, pay_price, price, m_price, discount, create_by, create_time)
  SELECT seq_tc_meal_com.nextval, v_id, com_id, use_state_id, memo, place, pay_price, price, m_price, discount, p_workid, sysdate FROM tc_meal_com WHERE meal_id = p_meal_id;
  p_flag := '0';
END;
$$
DELIMITER ;
