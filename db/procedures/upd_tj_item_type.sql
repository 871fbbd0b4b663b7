-- Changes a row of tj_item_type, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_item_type(
  p_item_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_item_type SET modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         memo = p_memo,
         place = p_place,
         "key" = p_key,
         is_show = p_is_show,
         is_defalt_show = p_is_defalt_show,
         modify_time = sysdate
   WHERE item_type_id = p_item_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
