-- Id of the department (the parent of the items) a combo's items belong to.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_ksid_bycomid(p_com_id NUMBER) RETURN NUMBER
AS
  r NUMBER(10);
BEGIN
  SELECT max(i.father) INTO r FROM tc_com_detail d JOIN xm_item i ON i.item_id = d.item_id WHERE d.com_id = p_com_id;
  RETURN r;
END;
$$
DELIMITER ;
