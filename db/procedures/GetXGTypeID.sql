-- The combo type whose combos the occupational guide sheet gathers on one line (合并显示); null when there is none.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetXGTypeID RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT min(com_type_id) INTO v FROM tc_com_type WHERE com_type_name = '合并显示';
  RETURN v;
END;
$$
DELIMITER ;
