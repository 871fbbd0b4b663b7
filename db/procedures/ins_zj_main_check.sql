-- Opens the main check of a registration with its first version, dated and made by its worker (the main-check doctor
-- the report names); E0601 when the registration already has one.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_zj_main_check(
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_main_check_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_Chushen_By IN NUMBER,
  p_flag OUT VARCHAR2,
  p_mc_id OUT NUMBER,
  p_mc_hst_id OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM zj_main_check WHERE reg_id = p_reg_id;
  IF n > 0 THEN
    p_flag := 'E0601';
    RETURN;
  END IF;
  INSERT INTO zj_main_check(mc_id, reg_id, create_by, create_time, modify_by, modify_time, main_check_state_id, use_state_id, isprint, memo, chushen_by, mc_date)
  VALUES (seq_zj_main_check.nextval, p_reg_id, p_create_by, sysdate, p_create_by, sysdate, p_main_check_state_id, 1, 0, p_memo, p_Chushen_By, sysdate);
  p_mc_id := seq_zj_main_check.currval;
  INSERT INTO zj_main_check_hst(mc_hst_id, mc_id, reg_id, main_check_state_id, memo, create_by, create_time)
  VALUES (seq_zj_main_check_hst.nextval, p_mc_id, p_reg_id, p_main_check_state_id, p_memo, p_create_by, sysdate);
  p_mc_hst_id := seq_zj_main_check_hst.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
