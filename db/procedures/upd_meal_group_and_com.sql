-- Changes a package and replaces its combos, E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_meal_group_and_com(
  p_meal_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_meal_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_meal_name IN VARCHAR2,
  p_price IN NUMBER,
  p_s_price IN NUMBER,
  p_discount IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_applysex IN NUMBER,
  p_worker_ip IN VARCHAR2,
  p_key IN VARCHAR2,
  p_com_id_string IN VARCHAR2,
  p_com_count IN NUMBER,
  p_is_usedate IN NUMBER,
  p_usedate_start IN DATE,
  p_usedate_end IN DATE,
  p_pym IN VARCHAR2,
  p_m_price IN NUMBER,
  p_is_web IN NUMBER,
  p_flag OUT VARCHAR2,
  p_group_id IN NUMBER,
  p_gr_batch_id IN NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
  v_com NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_meal WHERE meal_name = p_meal_name AND meal_id <> p_meal_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tc_meal SET use_state_id = p_use_state_id,
         meal_type_id = p_meal_type_id,
         meal_name = p_meal_name,
         price = p_price,
         s_price = p_s_price,
         discount = p_discount,
         memo = p_memo,
         applysex = p_applysex,
         "key" = p_key,
         is_usedate = p_is_usedate,
         usedate_start = p_usedate_start,
         usedate_end = p_usedate_end,
         m_price = p_m_price,
         is_web = p_is_web,
         pym = nvl(p_pym, f_pym(p_meal_name)),
         group_id = p_group_id,
         gr_batch_id = p_gr_batch_id,
         place = p_place, modify_by = p_modify_by, modify_time = sysdate
   WHERE meal_id = p_meal_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  v_id := p_meal_id;
  DELETE FROM tc_meal_com WHERE meal_id = v_id;
  FOR i IN 1 .. nvl(p_com_count, 0) LOOP
    IF length(trim(substring_index(substring_index(p_com_id_string, ',', i), ',', -1))) > 0 THEN
    v_com := trim(substring_index(substring_index(p_com_id_string, ',', i), ',', -1));
    INSERT INTO tc_meal_com(meal_com_id, meal_id, com_id, use_state_id, place, create_by, create_time, pay_price, price, m_price, discount)
    SELECT seq_tc_meal_com.nextval, v_id, com_id, 1, i, p_modify_by, sysdate, pay_price, com_price, m_price, discount FROM tc_com WHERE com_id = v_com;
    END IF;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
