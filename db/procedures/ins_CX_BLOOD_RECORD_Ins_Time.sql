-- Records the time the registration of a barcode had its blood drawn (state 抽血); E0002 when the barcode or the state is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_CX_BLOOD_RECORD_Ins_Time(
  p_create_by IN NUMBER,
  p_BARCODE IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_reg_id NUMBER(10);
  v_state NUMBER(10);
BEGIN
  SELECT max(reg_id) INTO v_reg_id FROM tj_regist WHERE barcode = p_BARCODE;
  SELECT min(check_state_id) INTO v_state FROM tj_check_state WHERE check_state_name = '抽血';
  IF v_reg_id IS NULL OR v_state IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time) VALUES (seq_tj_reg_time.nextval, v_reg_id, p_create_by, v_state, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
