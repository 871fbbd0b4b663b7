-- Adds an item to check for a registration, in place the registration's combo that holds it; E0002 when the registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_check_item(
  p_reg_id IN NUMBER,
  p_item_type_id IN NUMBER,
  p_origin_id IN NUMBER,
  p_item_id IN NUMBER,
  p_create_by IN NUMBER,
  p_check_result_flag_id IN NUMBER,
  p_check_rusult IN VARCHAR2,
  p_result_state IN VARCHAR2,
  p_is_checked IN NUMBER,
  p_check_time IN VARCHAR2,
  p_up IN NUMBER,
  p_down IN NUMBER,
  p_memo IN VARCHAR2,
  p_is_giveup IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_reg_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tj_check_item(check_item_id, reg_id, item_type_id, origin_id, item_id, create_by, check_result_flag_id, check_rusult, result_state, is_checked, check_time, up, down, memo, is_giveup, create_time, place)
  VALUES (seq_tj_check_item.nextval, p_reg_id, p_item_type_id, p_origin_id, p_item_id, p_create_by, p_check_result_flag_id, p_check_rusult, p_result_state, p_is_checked, p_check_time, p_up, p_down, p_memo, p_is_giveup, sysdate,
          (SELECT min(pm.com_id) FROM tj_person_meal pm JOIN tc_com_detail d ON d.com_id = pm.com_id WHERE pm.reg_id = p_reg_id AND d.item_id = p_item_id));
  p_flag := '0';
END;
$$
DELIMITER ;
