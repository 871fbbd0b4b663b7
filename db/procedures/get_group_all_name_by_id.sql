-- The full name of a group: the names of its parent groups and its own, joined by '-'.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_group_all_name_by_id(p_group_id IN NUMBER) RETURN VARCHAR2
AS
  v_name VARCHAR2(2000);
  v_part VARCHAR2(200);
  v_father NUMBER(10);
  v_id NUMBER(10) := p_group_id;
  i NUMBER(10) := 0;
BEGIN
  WHILE v_id IS NOT NULL AND i < 20 LOOP
    SELECT max(group_name), max(father) INTO v_part, v_father FROM tt_groups WHERE group_id = v_id;
    EXIT WHEN v_part IS NULL;
    v_name := CASE WHEN v_name IS NULL THEN v_part ELSE v_part || '-' || v_name END;
    v_id := CASE WHEN v_father = 0 OR v_father = v_id THEN NULL ELSE v_father END;
    i := i + 1;
  END LOOP;
  RETURN v_name;
END;
$$
DELIMITER ;
