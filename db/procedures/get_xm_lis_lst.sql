-- The LIS codes of a check item, comma separated.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_xm_lis_lst(p_item_id NUMBER) RETURN VARCHAR2
AS
  r VARCHAR2(4000);
BEGIN
  SELECT group_concat(lis_id ORDER BY place, item_lis_id) INTO r FROM xm_item_lis WHERE item_id = p_item_id;
  RETURN r;
END;
$$
DELIMITER ;
