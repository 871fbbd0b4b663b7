-- Takes the first p_num combos of the comma-separated p_comstr off a registration's items, with their items not yet checked;
-- p_removed gives how many were on it.
DELIMITER $$
CREATE OR REPLACE PROCEDURE tj_person_meal_remove(
  p_reg_id IN NUMBER,
  p_comstr IN VARCHAR2,
  p_num IN NUMBER,
  p_removed OUT NUMBER)
AS
  v_com NUMBER(10);
BEGIN
  p_removed := 0;
  FOR i IN 1 .. nvl(p_num, 0) LOOP
    v_com := trim(substring_index(substring_index(p_comstr, ',', i), ',', -1));
    DELETE FROM tj_person_meal WHERE reg_id = p_reg_id AND com_id = v_com;
    p_removed := p_removed + SQL%ROWCOUNT;
    DELETE FROM tj_check_item WHERE reg_id = p_reg_id AND place = v_com AND nvl(is_checked, 0) = 0;
  END LOOP;
END;
$$
DELIMITER ;
