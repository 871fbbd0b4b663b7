-- The id of the check item (or department / department type node) with this name.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_itemid_by_itemname(p_name VARCHAR2) RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT min(item_id) INTO v FROM xm_item WHERE item_name = p_name;
  RETURN v;
END;
$$
DELIMITER ;
