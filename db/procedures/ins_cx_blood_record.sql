-- Records that a registration's barcode tube was drawn; E0002 when the tube is missing, E0001 when it is already recorded.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_cx_blood_record(
  p_create_by IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_reg_bar_gr_id IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM cx_reg_bar_group WHERE reg_bar_gr_id = p_reg_bar_gr_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM cx_blood_record WHERE reg_bar_gr_id = p_reg_bar_gr_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO cx_blood_record(blood_rec_id, reg_bar_gr_id, create_by, modify_by, use_state_id, place, memo, blood_time, is_print)
  VALUES (seq_cx_blood_record.nextval, p_reg_bar_gr_id, p_create_by, p_modify_by, p_use_state_id, p_place, p_memo, sysdate, 0);
  p_flag := '0';
END;
$$
DELIMITER ;
