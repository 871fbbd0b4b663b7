-- Deletes rows of tc_meal_com, E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tc_meal_com(
  p_meal_com_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM tc_meal_com WHERE meal_com_id = p_meal_com_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
