-- The item id of the general check department (一般检查), found by name.
DELIMITER $$
CREATE OR REPLACE FUNCTION Get_YiBanJianChaKs_ID RETURN NUMBER
AS
  v_id NUMBER(10);
BEGIN
  SELECT min(item_id) INTO v_id FROM xm_item WHERE item_name = '一般检查';
  RETURN v_id;
END;
$$
DELIMITER ;
