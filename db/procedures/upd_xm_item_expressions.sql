-- Changes a row of xm_item_expressions, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_item_expressions(
  p_item_expressions_id IN NUMBER,
  p_item_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_expressions IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE xm_item_expressions SET item_id = p_item_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         expressions = p_expressions,
         memo = p_memo,
         place = p_place,
         is_defalt_show = p_is_defalt_show,
         is_show = p_is_show,
         can_del = p_can_del,
         modify_time = sysdate
   WHERE item_expressions_id = p_item_expressions_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
