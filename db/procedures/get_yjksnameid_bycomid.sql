-- The department (the parent node of the items) of a combo's items; null when the combo has no items.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_yjksnameid_bycomid(p_com_id NUMBER) RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT min(i.father) INTO v FROM tc_com_detail d JOIN xm_item i ON i.item_id = d.item_id WHERE d.com_id = p_com_id;
  RETURN v;
END;
$$
DELIMITER ;
