-- A group's id and the ids of its parents (father) up to the top, joined by ',' (for "group_id in (...)").
DELIMITER $$
CREATE OR REPLACE FUNCTION get_tt_gr_father_id(p_group_id NUMBER) RETURN VARCHAR2
AS
  v_all VARCHAR2(2000);
  v_id NUMBER(10) := p_group_id;
  v_father NUMBER(10);
  n NUMBER(10) := 0;
BEGIN
  WHILE v_id IS NOT NULL AND n < 20 LOOP
    SELECT max(group_id), max(father) INTO v_id, v_father FROM tt_groups WHERE group_id = v_id;
    EXIT WHEN v_id IS NULL;
    v_all := CASE WHEN v_all IS NULL THEN v_id || '' ELSE v_all || ',' || v_id END;
    EXIT WHEN v_father = v_id;
    v_id := v_father;
    n := n + 1;
  END LOOP;
  RETURN v_all;
END;
$$
DELIMITER ;
