-- Changes a row of xm_range, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_range_type(
  p_range_id IN NUMBER,
  p_person_id IN NUMBER,
  p_item_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_ck_up IN NUMBER,
  p_ck_down IN NUMBER,
  p_lj_up IN NUMBER,
  p_lj_down IN NUMBER,
  p_fw_up IN NUMBER,
  p_fw_down IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_use_state_id IN NUMBER,
  p_type IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE xm_range SET person_id = p_person_id,
         item_id = p_item_id,
         modify_by = p_modify_by,
         ck_up = p_ck_up,
         ck_down = p_ck_down,
         lj_up = p_lj_up,
         lj_down = p_lj_down,
         fw_up = p_fw_up,
         fw_down = p_fw_down,
         memo = p_memo,
         place = p_place,
         use_state_id = p_use_state_id,
         type = p_type,
         modify_time = sysdate
   WHERE range_id = p_range_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
