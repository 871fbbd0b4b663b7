-- The department (the parent item) of a check item, under which its department summary is kept.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_smallname_id_by_item_id(p_item_id NUMBER) RETURN NUMBER
AS
  r NUMBER(10);
BEGIN
  SELECT max(father) INTO r FROM xm_item WHERE item_id = p_item_id;
  RETURN r;
END;
$$
DELIMITER ;
