-- Changes a check item; -50 when its department has another item of that name, -100 when the code is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_item_yl_3(
  p_item_id IN NUMBER,
  p_note_type_id IN NUMBER,
  p_item_kind_id IN NUMBER,
  p_window_type_id IN NUMBER,
  p_right_key_type_id IN NUMBER,
  p_result_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_item_name IN VARCHAR2,
  p_item_code IN VARCHAR2,
  p_father IN NUMBER,
  p_unit IN VARCHAR2,
  p_price IN NUMBER,
  p_discount IN NUMBER,
  p_pro_name IN VARCHAR2,
  p_short_name IN VARCHAR2,
  p_window_place IN NUMBER,
  p_report_place IN NUMBER,
  p_is_result_uncon IN NUMBER,
  p_precision_value IN NUMBER,
  p_defaul_value IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_use_state_id IN NUMBER,
  p_is_before_eat IN NUMBER,
  p_after_report IN VARCHAR2,
  p_is_important_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_item WHERE father = p_father AND item_name = p_item_name AND item_id <> p_item_id;
  IF n > 0 THEN
    p_flag := '-50';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM xm_item WHERE length(p_item_code) > 0 AND item_code = p_item_code AND item_id <> p_item_id;
  IF n > 0 THEN
    p_flag := '-100';
    RETURN;
  END IF;
  UPDATE xm_item SET note_type_id = p_note_type_id,
         item_kind_id = p_item_kind_id,
         window_type_id = p_window_type_id,
         right_key_type_id = p_right_key_type_id,
         result_type_id = p_result_type_id,
         item_name = p_item_name,
         item_code = p_item_code,
         father = p_father,
         unit = p_unit,
         price = p_price,
         discount = p_discount,
         pro_name = p_pro_name,
         short_name = p_short_name,
         is_result_uncon = p_is_result_uncon,
         precision_value = p_precision_value,
         defaul_value = p_defaul_value,
         memo = p_memo,
         use_state_id = p_use_state_id,
         is_before_eat = p_is_before_eat,
         after_report = p_after_report,
         is_important_flag = p_is_important_flag,
         window_place = p_window_place,
         report_place = p_report_place,
         place = p_place,
         pym = f_pym(p_item_name), modify_by = p_modify_by, modify_time = sysdate
   WHERE item_id = p_item_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
