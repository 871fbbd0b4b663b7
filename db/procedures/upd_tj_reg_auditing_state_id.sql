-- Sets the auditing state of a registration; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_TJ_REG_AUDITING_STATE_ID(
  p_REG_ID IN NUMBER,
  p_AUDITING_STATE_ID IN NUMBER,
  p_MODIFY_BY IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_regist SET auditing_state_id = p_AUDITING_STATE_ID, modify_by = p_MODIFY_BY, modify_time = sysdate WHERE reg_id = p_REG_ID;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
