-- Changes a row of xm_item_equipment; E0001 when the item has equipment of that name, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_item_equipment(
  p_item_equ_id IN NUMBER,
  p_item_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_e_code IN VARCHAR2,
  p_e_name IN VARCHAR2,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_item_equipment WHERE item_id = p_item_id AND e_name = p_e_name AND item_equ_id <> p_item_equ_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE xm_item_equipment SET item_id = p_item_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         e_code = p_e_code,
         e_name = p_e_name,
         place = p_place,
         memo = p_memo,
         is_defalt_show = p_is_defalt_show,
         is_show = p_is_show,
         can_del = p_can_del,
         modify_time = sysdate,
         pym = f_pym(p_e_name)
   WHERE item_equ_id = p_item_equ_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
