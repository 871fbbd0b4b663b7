-- The item kind whose barcode groups are drawn and sent to the laboratory: 4, the lab kind the code's own lists use.
DELIMITER $$
CREATE OR REPLACE FUNCTION Get_SysType_Item_Knd_ID RETURN NUMBER
AS
BEGIN
  RETURN 4;
END;
$$
DELIMITER ;
