-- A group's topmost parent: follows father up from the group while the father is a group (father 0 or null at the top); null when the group is missing.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_group_top_id_by_id(p_group_id NUMBER) RETURN NUMBER
AS
  v_id NUMBER(10) := p_group_id;
  v_found NUMBER(10);
  v_father NUMBER(10);
  v_top NUMBER(10);
  n NUMBER(10) := 0;
BEGIN
  WHILE v_id IS NOT NULL AND n < 20 LOOP
    SELECT max(group_id), max(father) INTO v_found, v_father FROM tt_groups WHERE group_id = v_id;
    EXIT WHEN v_found IS NULL;
    v_top := v_found;
    v_id := v_father;
    n := n + 1;
  END LOOP;
  RETURN v_top;
END;
$$
DELIMITER ;
