-- Id of the department (the parent of the items) a combo's items belong to.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_ksnameid_bycomid(p_com_id NUMBER) RETURN NUMBER
AS
  r NUMBER(10);
BEGIN
  SELECT max(k.item_id) INTO r FROM tc_com_detail d JOIN xm_item i ON i.item_id = d.item_id JOIN xm_item k ON k.item_id = i.father WHERE d.com_id = p_com_id;
  RETURN r;
END;
$$
DELIMITER ;
