-- Changes a supplementary check; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ex_supply(
  p_supply_id IN NUMBER,
  p_supply_time IN DATE,
  p_reg_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  UPDATE ex_supply SET supply_time = p_supply_time, reg_id = p_reg_id, modify_by = p_modify_by, modify_time = sysdate
   WHERE supply_id = p_supply_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
