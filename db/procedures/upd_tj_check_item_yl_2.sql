-- Changes a check item result; an item checked keeps the time it was first checked (check_time).
-- E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_check_item_yl_2(
  p_check_item_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_item_type_id IN NUMBER,
  p_origin_id IN NUMBER,
  p_item_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_create_by IN NUMBER,
  p_check_result_flag_id IN NUMBER,
  p_check_rusult IN VARCHAR2,
  p_result_state IN VARCHAR2,
  p_is_checked IN NUMBER,
  p_errresult IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_is_giveup IN NUMBER,
  p_is_aftercheck IN NUMBER,
  p_report_after_check IN NUMBER,
  p_is_pay IN NUMBER,
  p_importanttip IN NUMBER,
  p_importanttipvalue IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_check_item SET reg_id = p_reg_id, item_type_id = p_item_type_id, origin_id = p_origin_id, item_id = p_item_id, modify_by = p_modify_by, check_result_flag_id = p_check_result_flag_id, check_rusult = p_check_rusult, result_state = p_result_state, is_checked = p_is_checked,
         check_time = CASE WHEN p_is_checked = 1 THEN nvl(check_time, to_char(sysdate, 'yyyy-mm-dd hh24:mi:ss')) ELSE check_time END, errreslut = p_errresult, memo = p_memo, is_giveup = p_is_giveup, is_aftercheck = p_is_aftercheck, report_after_check = p_report_after_check, is_pay = p_is_pay, importanttip = p_importanttip, importanttipvalue = p_importanttipvalue, modify_time = sysdate
   WHERE check_item_id = p_check_item_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
