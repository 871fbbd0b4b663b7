-- Changes a row of xm_check_result_state, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_check_result_state(
  p_check_result_flag_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE xm_check_result_state SET modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         memo = p_memo,
         place = p_place,
         "key" = p_key,
         is_defalt_show = p_is_defalt_show,
         is_show = p_is_show,
         modify_time = sysdate
   WHERE check_result_flag_id = p_check_result_flag_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
