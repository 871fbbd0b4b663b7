-- The name of the blood-test combo type (GetChouXueTypeID).
DELIMITER $$
CREATE OR REPLACE FUNCTION GetChouXueTypeName RETURN VARCHAR2
AS
  v VARCHAR2(100);
BEGIN
  SELECT max(com_type_name) INTO v FROM tc_com_type WHERE com_type_id = GetChouXueTypeID();
  RETURN v;
END;
$$
DELIMITER ;
