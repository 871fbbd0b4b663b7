-- Changes a main check and keeps the change as a new version, returned in p_mc_hst_id; E0002 when the main check is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_zj_main_check(
  p_mc_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_main_check_state_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_isprint IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_mc_hst_id OUT NUMBER)
AS
BEGIN
  UPDATE zj_main_check SET reg_id = p_reg_id, main_check_state_id = p_main_check_state_id, modify_by = p_modify_by, modify_time = sysdate,
         use_state_id = p_use_state_id, isprint = p_isprint, place = p_place, memo = p_memo, mc_date = sysdate
   WHERE mc_id = p_mc_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO zj_main_check_hst(mc_hst_id, mc_id, reg_id, main_check_state_id, memo, create_by, create_time)
  VALUES (seq_zj_main_check_hst.nextval, p_mc_id, p_reg_id, p_main_check_state_id, p_memo, p_modify_by, sysdate);
  p_mc_hst_id := seq_zj_main_check_hst.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
