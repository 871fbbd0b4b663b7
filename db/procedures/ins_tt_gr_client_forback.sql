-- Adds to a group (tt_gr_client) the clients (column cid) that the rule's select p_ruleSql returns and the group does not hold yet.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_gr_client_forback(
  p_groupId IN NUMBER,
  p_CREATE_BY IN NUMBER,
  p_ruleSql IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  EXECUTE IMMEDIATE 'INSERT INTO tt_gr_client(gr_client_id, group_id, cid, create_by, create_time)'
    || ' SELECT seq_tt_gr_client.nextval, ?, x.cid, ?, sysdate FROM (SELECT DISTINCT cid FROM (' || p_ruleSql || ') r) x WHERE x.cid NOT IN (SELECT g.cid FROM tt_gr_client g WHERE g.group_id = ?)'
    USING p_groupId, p_CREATE_BY, p_groupId;
  p_flag := '0';
END;
$$
DELIMITER ;
