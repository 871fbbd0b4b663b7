-- The department type of a department: the node above it in the item tree.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_kstpe_by_item_id(p_item_id NUMBER) RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT max(father) INTO v FROM xm_item WHERE item_id = p_item_id;
  RETURN v;
END;
$$
DELIMITER ;
