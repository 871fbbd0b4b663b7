-- The department where examinees have their meal (用餐室), -1 when there is none.
DELIMITER $$
CREATE OR REPLACE FUNCTION Get_YongCanShi_DepaID RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT min(depa_id) INTO v FROM jb_department_lst WHERE depa_name = '用餐室';
  RETURN nvl(v, -1);
END;
$$
DELIMITER ;
