-- Whether a table holds a row matching a where text: 1 or 0. Oracle runs "select count(*) from <table>
-- <where>" as dynamic SQL, which a MariaDB stored function cannot. Each table a caller names is asked
-- with a static query instead: a row is there when the where text its caller builds for that row is
-- the text given. A result template's "(describe='X' or describe is null)" holds for a row with no
-- describe whatever X is: the text is then compared before and after X. A table not listed is refused.
DELIMITER $$
CREATE OR REPLACE FUNCTION ishasintable(p_table VARCHAR2, p_where VARCHAR2) RETURN NUMBER
AS
  n NUMBER(10);
  v_tail VARCHAR2(30) := ''' or describe is null)';
BEGIN
  IF lower(p_table) = 'jb_wk_role_lst' THEN
    SELECT count(*) INTO n FROM jb_wk_role_lst
     WHERE p_where = 'where role_name=''' || replace(role_name, '''', '''''') || ''' and parent_id=' || parent_id;
  ELSIF lower(p_table) IN ('v_xm_wk_result_disc', 'v_xm_result_disc') THEN
    SELECT count(*) INTO n FROM (
      SELECT 'where Worker_id=' || worker_id || ' and item_id=' || item_id || ' and result=''' || replace(result, '''', '''''') || ''' and (describe=''' head,
             replace("describe", '''', '''''') x, "describe" d
        FROM v_xm_wk_result_disc WHERE lower(p_table) = 'v_xm_wk_result_disc'
      UNION ALL
      SELECT 'where  item_id=' || item_id || ' and result=''' || replace(result, '''', '''''') || ''' and (describe=''',
             replace("describe", '''', ''''''), "describe"
        FROM v_xm_result_disc WHERE lower(p_table) = 'v_xm_result_disc') t
     WHERE p_where = head || x || v_tail
        OR (nvl(length(d), 0) = 0 AND length(p_where) >= length(head) + length(v_tail)
            AND substr(p_where, 1, length(head)) = head AND substr(p_where, length(p_where) - length(v_tail) + 1) = v_tail);
  ELSIF lower(p_table) = 'v_xm_wk_summary' THEN
    SELECT count(*) INTO n FROM v_xm_wk_summary
     WHERE p_where = 'where Worker_id=' || worker_id || ' and ksnameid=' || ksnameid || ' and content=''' || replace(content, '''', '''''') || '''';
  ELSIF lower(p_table) = 'v_xm_summary' THEN
    SELECT count(*) INTO n FROM v_xm_summary
     WHERE p_where = 'where  ksnameid=' || ksnameid || ' and content=''' || replace(content, '''', '''''') || '''';
  ELSE
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'ishasintable: table not covered';
  END IF;
  RETURN CASE WHEN n > 0 THEN 1 ELSE 0 END;
END;
$$
DELIMITER ;
