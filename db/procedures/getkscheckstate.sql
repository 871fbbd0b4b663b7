-- A department's check state on a registration: 已检 when every combo with items of the department
-- is checked, 未检完 when some are or one is in progress (is_checked 2, partly entered), 未检 when none
-- is, 无 when the registration has no such combo.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetKsCheckState(p_reg_id NUMBER, p_ks_id NUMBER) RETURN VARCHAR2
AS
  n_all NUMBER(10);
  n_done NUMBER(10);
  n_part NUMBER(10);
BEGIN
  SELECT count(*), nvl(sum(CASE WHEN pm.is_checked = 1 THEN 1 ELSE 0 END), 0), nvl(sum(CASE WHEN pm.is_checked = 2 THEN 1 ELSE 0 END), 0)
    INTO n_all, n_done, n_part
    FROM tj_person_meal pm
   WHERE pm.reg_id = p_reg_id AND nvl(pm.is_refund, 0) = 0
     AND EXISTS (SELECT 1 FROM tc_com_detail d JOIN xm_item i ON i.item_id = d.item_id WHERE d.com_id = pm.com_id AND i.father = p_ks_id);
  IF n_all = 0 THEN
    RETURN '无';
  ELSIF n_done = 0 AND n_part = 0 THEN
    RETURN '未检';
  ELSIF n_done < n_all THEN
    RETURN '未检完';
  END IF;
  RETURN '已检';
END;
$$
DELIMITER ;
