-- Whether the labels of barcode group p_bar_gr_id carry the registration's own group barcode (reg_bar_gr_id):
-- 'true' for a group whose key is '1' (a sample group with its own barcode), else 'false'.
DELIMITER $$
CREATE OR REPLACE FUNCTION is_Cx_RegBar_ID(p_bar_gr_id VARCHAR2) RETURN VARCHAR2
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM cx_bar_group WHERE bar_gr_id = to_number(p_bar_gr_id) AND "key" = '1';
  IF n > 0 THEN
    RETURN 'true';
  END IF;
  RETURN 'false';
END;
$$
DELIMITER ;
