-- The name of the group that holds individual (non-group) clients (see gettt_gr_gerenid).
DELIMITER $$
CREATE OR REPLACE FUNCTION GetTT_GR_GeRenName RETURN VARCHAR2
AS
  v VARCHAR2(200);
BEGIN
  SELECT max(group_name) INTO v FROM tt_groups WHERE group_id = gettt_gr_gerenid();
  RETURN v;
END;
$$
DELIMITER ;
