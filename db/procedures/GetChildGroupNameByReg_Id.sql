-- The name of the registration's group when that group is a child of another one.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetChildGroupNameByReg_Id(p_reg_id IN NUMBER) RETURN VARCHAR2
AS
  v_name VARCHAR2(200);
BEGIN
  SELECT max(g.group_name) INTO v_name
    FROM tt_gr_batchl_reg l JOIN tt_gr_batch b ON b.gr_batch_id = l.gr_batch_id JOIN tt_groups g ON g.group_id = b.group_id
   WHERE l.reg_id = p_reg_id AND nvl(g.father, 0) <> 0;
  RETURN v_name;
END;
$$
DELIMITER ;
