-- The item ids of the blood lipid checks, comma-separated for an IN list; null when none is kept.
DELIMITER $$
CREATE OR REPLACE FUNCTION Get_TJ_XZYC_ID RETURN VARCHAR2
AS
  v_ids VARCHAR2(2000);
BEGIN
  SELECT group_concat(item_id) INTO v_ids FROM xm_item
   WHERE item_name IN ('总胆固醇', '甘油三酯', '高密度脂蛋白胆固醇', '低密度脂蛋白胆固醇');
  RETURN v_ids;
END;
$$
DELIMITER ;
