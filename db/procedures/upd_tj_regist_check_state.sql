-- Sets the check state of a registration; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_regist_check_state(
  p_create_by IN NUMBER,
  p_check_state_id IN NUMBER,
  p_reg_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_regist SET check_state_id = p_check_state_id, modify_by = p_create_by, modify_time = sysdate WHERE reg_id = p_reg_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
