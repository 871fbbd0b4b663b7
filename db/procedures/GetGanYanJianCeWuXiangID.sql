-- The item ids of the five hepatitis B markers, comma-separated for an IN list; '0' (no item) when none is kept.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetGanYanJianCeWuXiangID RETURN VARCHAR2
AS
  v_ids VARCHAR2(2000);
BEGIN
  SELECT group_concat(item_id) INTO v_ids FROM xm_item
   WHERE item_name IN ('乙肝表面抗原', '乙肝表面抗体', '乙肝e抗原', '乙肝e抗体', '乙肝核心抗体');
  RETURN nvl(v_ids, '0');
END;
$$
DELIMITER ;
