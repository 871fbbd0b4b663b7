-- Deletes rows of tc_meal_type; E0003 when one may not be deleted, E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tc_meal_type(
  p_meal_type_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_meal_type WHERE meal_type_id = p_meal_type_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM tc_meal_type WHERE meal_type_id = p_meal_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
