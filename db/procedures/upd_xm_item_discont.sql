-- Changes a row of xm_item_discont, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_item_discont(
  p_item_discont_id IN NUMBER,
  p_item_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_discount IN NUMBER,
  p_start_time IN DATE,
  p_end_time IN DATE,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE xm_item_discont SET item_id = p_item_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         discount = p_discount,
         start_time = p_start_time,
         end_time = p_end_time,
         place = p_place,
         memo = p_memo,
         is_show = p_is_show,
         can_del = p_can_del,
         modify_time = sysdate
   WHERE item_discont_id = p_item_discont_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
