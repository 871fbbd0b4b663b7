-- The item id of a general check measurement: 'sbp' (收缩压), 'dbp' (舒张压), '身高' or '体重', found by item name.
DELIMITER $$
CREATE OR REPLACE FUNCTION Get_TJ_SgTzSbpDbp_ID(p_name VARCHAR2) RETURN NUMBER
AS
  v_id NUMBER(10);
BEGIN
  SELECT min(item_id) INTO v_id FROM xm_item
   WHERE item_name = CASE p_name WHEN 'sbp' THEN '收缩压' WHEN 'dbp' THEN '舒张压' ELSE p_name END;
  RETURN v_id;
END;
$$
DELIMITER ;
