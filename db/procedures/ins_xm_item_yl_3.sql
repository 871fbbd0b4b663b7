-- Adds a check item and returns its id; -50 when its department has an item of that name, -100 when the code is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_item_yl_3(
  p_note_type_id IN NUMBER,
  p_item_kind_id IN NUMBER,
  p_window_type_id IN NUMBER,
  p_right_key_type_id IN NUMBER,
  p_result_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_item_name IN VARCHAR2,
  p_item_code IN VARCHAR2,
  p_father IN NUMBER,
  p_unit IN VARCHAR2,
  p_price IN NUMBER,
  p_discount IN NUMBER,
  p_pro_name IN VARCHAR2,
  p_short_name IN VARCHAR2,
  p_is_result_uncon IN NUMBER,
  p_precision_value IN NUMBER,
  p_defaul_value IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_is_before_eat IN NUMBER,
  p_after_report IN VARCHAR2,
  p_is_important_flag IN NUMBER,
  p_flag OUT VARCHAR2,
  p_new_item_id OUT NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_item WHERE father = p_father AND item_name = p_item_name;
  IF n > 0 THEN
    p_flag := '-50';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM xm_item WHERE length(p_item_code) > 0 AND item_code = p_item_code;
  IF n > 0 THEN
    p_flag := '-100';
    RETURN;
  END IF;
  v_id := seq_xm_item.nextval;
  INSERT INTO xm_item(item_id, note_type_id, item_kind_id, window_type_id, right_key_type_id, result_type_id, item_name, item_code, father, unit, price, discount, pro_name, short_name, is_result_uncon, precision_value, defaul_value, memo, use_state_id, is_before_eat, after_report, is_important_flag, place, window_place, report_place, pym, create_by, create_time)
  VALUES (v_id, p_note_type_id, p_item_kind_id, p_window_type_id, p_right_key_type_id, p_result_type_id, p_item_name, p_item_code, p_father, p_unit, p_price, p_discount, p_pro_name, p_short_name, p_is_result_uncon, p_precision_value, p_defaul_value, p_memo, p_use_state_id, p_is_before_eat, p_after_report, p_is_important_flag, v_id, v_id, v_id, f_pym(p_item_name), p_create_by, sysdate);
  p_new_item_id := v_id;
  p_flag := '0';
END;
$$
DELIMITER ;
