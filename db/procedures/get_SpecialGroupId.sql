-- The worker group of the salesmen (业务员), null when there is none.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_SpecialGroupId RETURN NUMBER
AS
  g NUMBER(10);
BEGIN
  SELECT min(group_id) INTO g FROM jb_wk_group_lst WHERE group_name = '业务员';
  RETURN g;
END;
$$
DELIMITER ;
