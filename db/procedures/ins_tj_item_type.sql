-- Adds a row to tj_item_type.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_item_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_item_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_tj_item_type.nextval;
  INSERT INTO tj_item_type(item_type_id, create_by, use_state_id, item_type_name, memo, "key", can_del, is_show, is_defalt_show, place, create_time, pym)
  VALUES (v_id, p_create_by, p_use_state_id, p_item_type_name, p_memo, p_key, p_can_del, p_is_show, p_is_defalt_show, v_id, sysdate, f_pym(p_item_type_name));
END;
$$
DELIMITER ;
