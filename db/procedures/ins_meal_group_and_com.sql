-- Adds a package with its combos (p_com_id_string: p_com_count comma-separated combo ids), E0001 when the name is.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_meal_group_and_com(
  p_use_state_id IN NUMBER,
  p_meal_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_meal_name IN VARCHAR2,
  p_price IN NUMBER,
  p_s_price IN NUMBER,
  p_discount IN NUMBER,
  p_memo IN VARCHAR2,
  p_applysex IN NUMBER,
  p_key IN VARCHAR2,
  p_worker_ip IN VARCHAR2,
  p_is_usedate IN NUMBER,
  p_usedate_start IN DATE,
  p_usedate_end IN DATE,
  p_m_price IN NUMBER,
  p_is_web IN NUMBER,
  p_pym IN VARCHAR2,
  p_group_id IN NUMBER,
  p_gr_batch_id IN NUMBER,
  p_flag OUT VARCHAR2,
  p_com_id_string IN VARCHAR2,
  p_com_count IN NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
  v_com NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_meal WHERE meal_name = p_meal_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_tc_meal.nextval;
  INSERT INTO tc_meal(meal_id, use_state_id, meal_type_id, meal_name, price, s_price, discount, memo, applysex, "key", is_usedate, usedate_start, usedate_end, m_price, is_web, pym, group_id, gr_batch_id, place, create_by, create_time)
  VALUES (v_id, p_use_state_id, p_meal_type_id, p_meal_name, p_price, p_s_price, p_discount, p_memo, p_applysex, p_key, p_is_usedate, p_usedate_start, p_usedate_end, p_m_price, p_is_web, nvl(p_pym, f_pym(p_meal_name)), p_group_id, p_gr_batch_id, v_id, p_create_by, sysdate);
  FOR i IN 1 .. nvl(p_com_count, 0) LOOP
    IF length(trim(substring_index(substring_index(p_com_id_string, ',', i), ',', -1))) > 0 THEN
    v_com := trim(substring_index(substring_index(p_com_id_string, ',', i), ',', -1));
    INSERT INTO tc_meal_com(meal_com_id, meal_id, com_id, use_state_id, place, create_by, create_time, pay_price, price, m_price, discount)
    SELECT seq_tc_meal_com.nextval, v_id, com_id, 1, i, p_create_by, sysdate, pay_price, com_price, m_price, discount FROM tc_com WHERE com_id = v_com;
    END IF;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
