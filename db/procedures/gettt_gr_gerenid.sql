-- The id of the group that holds individual (non-group) clients, the group named '个人'.
DELIMITER $$
CREATE OR REPLACE FUNCTION gettt_gr_gerenid RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT min(group_id) INTO v FROM tt_groups WHERE group_name = '个人';
  RETURN v;
END;
$$
DELIMITER ;
