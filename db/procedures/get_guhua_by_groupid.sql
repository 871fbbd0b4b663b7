-- A group's landline (contact type 2); null when there is none.
DELIMITER $$
CREATE OR REPLACE FUNCTION get_guhua_by_groupid(p_group_id NUMBER) RETURN VARCHAR2
AS
  v VARCHAR2(200);
BEGIN
  SELECT min(content) INTO v FROM tt_gr_contact WHERE group_id = p_group_id AND contact_type_id = 2;
  RETURN v;
END;
$$
DELIMITER ;
