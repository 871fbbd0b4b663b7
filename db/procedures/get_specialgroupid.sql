-- The worker group of the salesmen (业务员), whose members see only their own clients.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_specialgroupid RETURN NUMBER
AS
  v NUMBER(10);
BEGIN
  SELECT min(group_id) INTO v FROM jb_wk_group_lst WHERE group_name = '业务员';
  RETURN v;
END;
$$
DELIMITER ;
