-- The group of a registration's group batch; null for an individual registration.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_currentGroup_Id(p_reg_id NUMBER) RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT max(b.group_id) INTO v FROM tt_gr_batchl_reg br JOIN tt_gr_batch b ON b.gr_batch_id = br.gr_batch_id WHERE br.reg_id = p_reg_id;
  RETURN v;
END;
$$
DELIMITER ;
