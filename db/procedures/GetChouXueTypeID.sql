-- The combo type of the blood tests (抽血项目), which the guide sheet gathers on one blood-draw line; null when there is none.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetChouXueTypeID RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT min(com_type_id) INTO v FROM tc_com_type WHERE com_type_name = '抽血项目';
  RETURN v;
END;
$$
DELIMITER ;
