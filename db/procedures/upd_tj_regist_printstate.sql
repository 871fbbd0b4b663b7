-- Sets the report print state of a registration; E0002 when the registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tj_regist_printstate(
  p_reg_id IN NUMBER,
  p_print_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE tj_regist SET print_state_id = p_print_state_id WHERE reg_id = p_reg_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
