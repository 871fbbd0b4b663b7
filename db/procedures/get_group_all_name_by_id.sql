-- A group's full name: the names of its parents (father) down to it, joined by '-'.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_group_all_name_by_id(p_group_id NUMBER) RETURN VARCHAR2
AS
  v_name VARCHAR2(2000);
  v_all VARCHAR2(2000);
  v_id NUMBER(10) := p_group_id;
  n NUMBER(10) := 0;
BEGIN
  WHILE v_id IS NOT NULL AND n < 20 LOOP
    SELECT max(group_name), max(father) INTO v_name, v_id FROM tt_groups WHERE group_id = v_id;
    EXIT WHEN v_name IS NULL;
    v_all := CASE WHEN v_all IS NULL THEN v_name ELSE v_name || '-' || v_all END;
    n := n + 1;
  END LOOP;
  RETURN v_all;
END;
$$
DELIMITER ;
