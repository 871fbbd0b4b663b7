-- Name of the department type of a node of the item tree: an item's grandparent, a department's parent, a department type itself.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_kstypename_by_item_id(p_item_id NUMBER) RETURN VARCHAR2
AS
  v_id NUMBER(10) := p_item_id;
  v_father NUMBER(10);
  r VARCHAR2(200);
BEGIN
  FOR s IN 1..2 LOOP
    SELECT max(father) INTO v_father FROM xm_item WHERE item_id = v_id;
    EXIT WHEN nvl(v_father, 0) = 0 OR v_father = v_id;
    v_id := v_father;
  END LOOP;
  SELECT max(item_name) INTO r FROM xm_item WHERE item_id = v_id;
  RETURN r;
END;
$$
DELIMITER ;
