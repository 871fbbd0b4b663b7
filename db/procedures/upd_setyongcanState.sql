-- Records that the examinee of a barcode had the meal (state 用餐); E0002 when the barcode or the state is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_setyongcanState(
  p_barcode IN VARCHAR2,
  p_wkid IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  v_reg_id NUMBER(10);
  v_state NUMBER(10);
BEGIN
  SELECT max(reg_id) INTO v_reg_id FROM tj_regist WHERE barcode = p_barcode;
  SELECT min(check_state_id) INTO v_state FROM tj_check_state WHERE check_state_name = '用餐';
  IF v_reg_id IS NULL OR v_state IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  UPDATE tj_regist SET is_dining = 1, dining_time = sysdate, dining_by = p_wkid WHERE reg_id = v_reg_id;
  INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time) VALUES (seq_tj_reg_time.nextval, v_reg_id, p_wkid, v_state, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
