-- Whether a table holds a row matching a where text: 1 or 0. Oracle runs "select count(*) from <table>
-- <where>" as dynamic SQL, which a MariaDB stored function cannot. Each table a caller names is asked
-- with a static query instead: a row is there when the where text its caller builds for that row is
-- the text given. A table not listed is refused.
DELIMITER $$
CREATE OR REPLACE FUNCTION ishasintable(p_table VARCHAR2, p_where VARCHAR2) RETURN NUMBER
AS
  n NUMBER(10);
BEGIN
  IF lower(p_table) = 'jb_wk_role_lst' THEN
    SELECT count(*) INTO n FROM jb_wk_role_lst
     WHERE p_where = 'where role_name=''' || replace(role_name, '''', '''''') || ''' and parent_id=' || parent_id;
  ELSE
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'ishasintable: table not covered';
  END IF;
  RETURN CASE WHEN n > 0 THEN 1 ELSE 0 END;
END;
$$
DELIMITER ;
