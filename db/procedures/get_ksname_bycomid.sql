-- Name of the department (the parent of the items) a combo's items belong to.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_ksname_bycomid(p_com_id NUMBER) RETURN VARCHAR2
AS
  r VARCHAR2(200);
BEGIN
  SELECT max(k.item_name) INTO r FROM tc_com_detail d JOIN xm_item i ON i.item_id = d.item_id JOIN xm_item k ON k.item_id = i.father WHERE d.com_id = p_com_id;
  RETURN r;
END;
$$
DELIMITER ;
