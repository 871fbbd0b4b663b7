-- The name of the department (the parent item) of a check item.
DELIMITER $$
CREATE OR REPLACE FUNCTION getksnamebyitemid(p_item_id NUMBER) RETURN VARCHAR2
AS
  r VARCHAR2(100);
BEGIN
  SELECT max(k.item_name) INTO r FROM xm_item t JOIN xm_item k ON k.item_id = t.father WHERE t.item_id = p_item_id;
  RETURN r;
END;
$$
DELIMITER ;
