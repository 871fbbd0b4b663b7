-- Adds the imported main check of a registration, its doctor (p_create_by) kept as creator and as the main-check doctor (modify_by, which the reports read); E0601 when the registration already has one.
DELIMITER $$
CREATE OR REPLACE PROCEDURE imp_ins_zj_main_check(
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_main_check_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_Chushen_By IN NUMBER,
  p_flag OUT VARCHAR2,
  p_mc_id OUT NUMBER,
  p_mc_time IN DATE)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM zj_main_check WHERE reg_id = p_reg_id;
  IF n > 0 THEN
    p_flag := 'E0601';
    RETURN;
  END IF;
  INSERT INTO zj_main_check(mc_id, reg_id, create_by, modify_by, main_check_state_id, memo, chushen_by, mc_time, mc_date, create_time)
  VALUES (seq_zj_main_check.nextval, p_reg_id, p_create_by, p_create_by, p_main_check_state_id, p_memo, p_Chushen_By, p_mc_time, nvl(p_mc_time, sysdate), sysdate);
  p_mc_id := seq_zj_main_check.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
