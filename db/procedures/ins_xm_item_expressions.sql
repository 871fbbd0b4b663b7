-- Adds a row to xm_item_expressions.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_item_expressions(
  p_item_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_expressions IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_xm_item_expressions.nextval;
  INSERT INTO xm_item_expressions(item_expressions_id, item_id, create_by, use_state_id, expressions, memo, is_defalt_show, is_show, can_del, place, create_time)
  VALUES (v_id, p_item_id, p_create_by, p_use_state_id, p_expressions, p_memo, p_is_defalt_show, p_is_show, p_can_del, v_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
