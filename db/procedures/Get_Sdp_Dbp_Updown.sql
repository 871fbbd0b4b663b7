-- The reference range (down-up) of systolic ('sbp') or diastolic ('dbp') pressure, from the item's range.
DELIMITER $$
CREATE OR REPLACE FUNCTION Get_Sdp_Dbp_Updown(p_name VARCHAR2) RETURN VARCHAR2
AS
  r VARCHAR2(100);
BEGIN
  SELECT max(cast(ck_down AS DOUBLE) || '-' || cast(ck_up AS DOUBLE)) INTO r FROM xm_range WHERE item_id = Get_TJ_SgTzSbpDbp_ID(p_name);
  RETURN r;
END;
$$
DELIMITER ;
