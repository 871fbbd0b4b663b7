-- Sends the main check of a registration back to be checked again (state 1); E0002 when it has none.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ZJ_MAIN_CHECK_STATE(
  p_reg_id IN NUMBER,
  p_workid IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE zj_main_check SET main_check_state_id = 1, modify_by = p_workid, modify_time = sysdate
   WHERE reg_id = p_reg_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
