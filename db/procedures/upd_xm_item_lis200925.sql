-- Changes a row of xm_item_lis; 40001 when another row has the LIS code, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_item_lis200925(
  p_item_lis_id IN NUMBER,
  p_item_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_lis_id IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_interface_type IN VARCHAR2,
  p_interface_code IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_item_lis WHERE lis_id = p_lis_id AND item_lis_id <> p_item_lis_id;
  IF n > 0 THEN
    p_flag := '40001';
    RETURN;
  END IF;
  UPDATE xm_item_lis SET item_id = p_item_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         lis_id = p_lis_id,
         place = p_place,
         memo = p_memo,
         is_show = p_is_show,
         can_del = p_can_del,
         interface_type = p_interface_type,
         interface_code = p_interface_code,
         modify_time = sysdate
   WHERE item_lis_id = p_item_lis_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
