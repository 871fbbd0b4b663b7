-- The blood-draw combo (抽血), whose state the guide sheet's blood-draw line shows; null when there is none.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetCxGroupID RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT min(com_id) INTO v FROM tc_com WHERE com_name = '抽血';
  RETURN v;
END;
$$
DELIMITER ;
