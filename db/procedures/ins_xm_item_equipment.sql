-- Adds a row to xm_item_equipment; E0001 when the item has equipment of that name.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_item_equipment(
  p_item_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_e_code IN VARCHAR2,
  p_e_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_item_equipment WHERE item_id = p_item_id AND e_name = p_e_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_xm_item_equipment.nextval;
  INSERT INTO xm_item_equipment(item_equ_id, item_id, create_by, use_state_id, e_code, e_name, memo, is_defalt_show, is_show, can_del, place, create_time, pym)
  VALUES (v_id, p_item_id, p_create_by, p_use_state_id, p_e_code, p_e_name, p_memo, p_is_defalt_show, p_is_show, p_can_del, v_id, sysdate, f_pym(p_e_name));
  p_flag := '0';
END;
$$
DELIMITER ;
