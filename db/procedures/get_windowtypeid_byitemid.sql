-- An item's window type (xm_item.window_type_id).
DELIMITER $$
CREATE OR REPLACE FUNCTION Get_WindowTypeID_ByItemID(p_item_id NUMBER) RETURN NUMBER
AS
  r NUMBER(10);
BEGIN
  SELECT max(window_type_id) INTO r FROM xm_item WHERE item_id = p_item_id;
  RETURN r;
END;
$$
DELIMITER ;
