-- Sets the auditing state of a registration and records when, with a note; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_TJ_REG_AUDITING_STATE_ID_2(
  p_REG_ID IN NUMBER,
  p_AUDITING_STATE_ID IN NUMBER,
  p_MODIFY_BY IN NUMBER,
  p_flag OUT VARCHAR2,
  p_RegTime_Memo IN VARCHAR2)
AS
BEGIN
  UPDATE tj_regist SET auditing_state_id = p_AUDITING_STATE_ID, modify_by = p_MODIFY_BY, modify_time = sysdate WHERE reg_id = p_REG_ID;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time, memo)
  SELECT seq_tj_reg_time.nextval, reg_id, p_MODIFY_BY, check_state_id, sysdate, p_RegTime_Memo FROM tj_regist WHERE reg_id = p_REG_ID;
  p_flag := '0';
END;
$$
DELIMITER ;
