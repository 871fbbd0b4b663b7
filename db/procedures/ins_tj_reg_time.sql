-- Records the time a registration entered a check state; E0002 when the registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_reg_time(
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_check_state_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_reg_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time) VALUES (seq_tj_reg_time.nextval, p_reg_id, p_create_by, p_check_state_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
