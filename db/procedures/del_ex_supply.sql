-- Deletes a supplementary check; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_ex_supply(
  p_supply_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  DELETE FROM ex_supply WHERE supply_id = p_supply_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
