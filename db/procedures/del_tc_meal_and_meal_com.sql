-- Deletes a package with its combos; E0003 when it may not be deleted, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tc_meal_and_meal_com(
  p_meal_id IN NUMBER,
  p_worker_ip IN VARCHAR2,
  p_worker_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_meal WHERE meal_id = p_meal_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM tc_meal_com WHERE meal_id = p_meal_id;
  DELETE FROM tc_meal WHERE meal_id = p_meal_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
