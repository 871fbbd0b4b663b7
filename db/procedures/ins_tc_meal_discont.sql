-- Adds a row to tc_meal_discont.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tc_meal_discont(
  p_meal_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_create_by IN NUMBER,
  p_discount IN NUMBER,
  p_dis_start_time IN DATE,
  p_dis_end_time IN DATE,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_tc_meal_discont.nextval;
  INSERT INTO tc_meal_discont(meal_discont_id, meal_id, use_state_id, create_by, discount, dis_start_time, dis_end_time, memo, place, create_time)
  VALUES (v_id, p_meal_id, p_use_state_id, p_create_by, p_discount, p_dis_start_time, p_dis_end_time, p_memo, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
