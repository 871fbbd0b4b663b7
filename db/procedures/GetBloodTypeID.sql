-- The barcode group type of blood samples (the type named '血液'); -1 when there is none.
DELIMITER $$
CREATE OR REPLACE FUNCTION GetBloodTypeID RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT min(bar_gr_type_id) INTO v FROM cx_bar_gr_type WHERE bar_gr_type_name = '血液';
  RETURN nvl(v, -1);
END;
$$
DELIMITER ;
