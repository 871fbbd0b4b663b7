-- Replaces a group's clients (tt_gr_client) by the clients (column cid) that the rule's select p_ruleSql returns.
DELIMITER $$
CREATE OR REPLACE PROCEDURE delins_tt_gr_client(
  p_groupId IN NUMBER,
  p_CREATE_BY IN NUMBER,
  p_ruleSql IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM tt_gr_client WHERE group_id = p_groupId;
  EXECUTE IMMEDIATE 'INSERT INTO tt_gr_client(gr_client_id, group_id, cid, create_by, create_time)'
    || ' SELECT seq_tt_gr_client.nextval, ?, x.cid, ?, sysdate FROM (SELECT DISTINCT cid FROM (' || p_ruleSql || ') r) x'
    USING p_groupId, p_CREATE_BY;
  p_flag := '0';
END;
$$
DELIMITER ;
