-- Adds a row to tc_meal_com.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tc_meal_com(
  p_meal_id IN NUMBER,
  p_com_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_tc_meal_com.nextval;
  INSERT INTO tc_meal_com(meal_com_id, meal_id, com_id, use_state_id, create_by, memo, place, create_time)
  VALUES (v_id, p_meal_id, p_com_id, p_use_state_id, p_create_by, p_memo, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
