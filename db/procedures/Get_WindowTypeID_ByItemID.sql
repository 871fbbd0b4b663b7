-- The result window type of a check item's department.
DELIMITER $$
CREATE OR REPLACE FUNCTION Get_WindowTypeID_ByItemID(p_item_id NUMBER) RETURN NUMBER
AS
  r NUMBER(10);
BEGIN
  SELECT max(k.window_type_id) INTO r FROM xm_item i JOIN xm_item k ON k.item_id = i.father WHERE i.item_id = p_item_id;
  RETURN r;
END;
$$
DELIMITER ;
