-- Takes a client out of a group; E0002 when the client is not in it.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tt_gr_client(
  p_group_id IN NUMBER,
  p_cid IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM tt_gr_client WHERE group_id = p_group_id AND cid = p_cid;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
