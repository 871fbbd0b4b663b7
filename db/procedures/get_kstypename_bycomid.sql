-- Name of the department type (the parent of the department) of a combo's items.
DELIMITER $$
CREATE OR REPLACE FUNCTION Get_KsTypeName_ByComID(p_com_id NUMBER) RETURN VARCHAR2
AS
  r VARCHAR2(200);
BEGIN
  SELECT max(t.item_name) INTO r FROM tc_com_detail d JOIN xm_item i ON i.item_id = d.item_id JOIN xm_item k ON k.item_id = i.father
    JOIN xm_item t ON t.item_id = k.father WHERE d.com_id = p_com_id;
  RETURN r;
END;
$$
DELIMITER ;
