-- Books a supplementary check for a registration; E0001 while it has one not done.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ex_supply(
  p_supply_time IN DATE,
  p_reg_id IN NUMBER,
  p_create_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ex_supply WHERE reg_id = p_reg_id AND supply_state = 1;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO ex_supply(supply_id, supply_time, reg_id, create_by, supply_state, create_time)
  VALUES (seq_ex_supply.nextval, p_supply_time, p_reg_id, p_create_by, 1, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
