-- The registration id of a barcode, -1 when none.
DELIMITER $$
CREATE OR REPLACE FUNCTION getregidbybarcode(p_barcode VARCHAR2) RETURN NUMBER
AS
  v_id NUMBER(10);
BEGIN
  SELECT max(reg_id) INTO v_id FROM tj_regist WHERE barcode = p_barcode;
  RETURN nvl(v_id, -1);
END;
$$
DELIMITER ;
