-- Adds a client to a group; E0001 when the client is already in it.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_gr_client(
  p_group_id IN NUMBER,
  p_cid IN NUMBER,
  p_create_by IN NUMBER,
  p_PLACE IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tt_gr_client WHERE group_id = p_group_id AND cid = p_cid;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tt_gr_client(gr_client_id, group_id, cid, place, create_by, create_time)
  VALUES (seq_tt_gr_client.nextval, p_group_id, p_cid, p_PLACE, p_create_by, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
