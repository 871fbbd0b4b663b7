-- The highest batch number of a group, 0 when it has none.
DELIMITER $$
CREATE OR REPLACE FUNCTION gettt_maxpici(p_group_id NUMBER) RETURN NUMBER
AS
  n NUMBER(10);
BEGIN
  SELECT nvl(max(to_number(grbatch)), 0) INTO n FROM tt_gr_batch WHERE group_id = p_group_id;
  RETURN n;
END;
$$
DELIMITER ;
