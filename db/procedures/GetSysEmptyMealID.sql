-- The empty package's meal id, from the system parameter named 空套餐; 0 when none is set.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetSysEmptyMealID RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT max(to_number(para_values)) INTO v FROM jb_sys_para_lst WHERE para_name = '空套餐';
  RETURN nvl(v, 0);
END;
$$
DELIMITER ;
