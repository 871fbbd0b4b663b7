-- Sets the check state of a registration and logs the time it entered it in tj_reg_time (state 3 is logged by
-- trg_tj_regist_check_time); E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_regist_check_state(
  p_create_by IN NUMBER,
  p_check_state_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time)
  SELECT seq_tj_reg_time.nextval, reg_id, p_create_by, p_check_state_id, sysdate FROM tj_regist
   WHERE reg_id = p_reg_id AND p_check_state_id <> 3 AND nvl(check_state_id, 0) <> p_check_state_id;
  UPDATE tj_regist SET check_state_id = p_check_state_id, modify_by = p_create_by, modify_time = sysdate WHERE reg_id = p_reg_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
