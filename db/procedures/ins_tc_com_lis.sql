-- Adds a row to tc_com_lis.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tc_com_lis(
  p_com_id IN NUMBER,
  p_use_state_id IN NUMBER,
  p_create_by IN NUMBER,
  p_lis_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_tc_com_lis.nextval;
  INSERT INTO tc_com_lis(com_lis_id, com_id, use_state_id, create_by, lis_id, memo, place, create_time)
  VALUES (v_id, p_com_id, p_use_state_id, p_create_by, p_lis_id, p_memo, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
