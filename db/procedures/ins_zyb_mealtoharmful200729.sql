-- Links a package to a set of hazard factors for a group's batch and sex; E0001 when that set is linked already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_zyb_MealToHarmful200729(
  p_group_id IN NUMBER,
  p_batch_id IN NUMBER,
  p_meal_id IN NUMBER,
  p_harmful_id IN VARCHAR2,
  p_sex_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM zyb_mealtoharmful
   WHERE group_id = p_group_id AND batch_id = p_batch_id AND sex_id = p_sex_id AND harmful_id = p_harmful_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO zyb_mealtoharmful(group_id, batch_id, meal_id, harmful_id, sex_id)
  VALUES (p_group_id, p_batch_id, p_meal_id, p_harmful_id, p_sex_id);
  p_flag := '0';
END;
$$
DELIMITER ;
