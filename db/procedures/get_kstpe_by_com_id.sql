-- The department type (the parent node of the department) of a combo's items; null when the combo has no items.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_kstpe_by_com_id(p_com_id NUMBER) RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT min(k.father) INTO v FROM tc_com_detail d JOIN xm_item i ON i.item_id = d.item_id JOIN xm_item k ON k.item_id = i.father WHERE d.com_id = p_com_id;
  RETURN v;
END;
$$
DELIMITER ;
