-- Maps a worksheet item name to a check item name; E0001 when the worksheet name is mapped already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ws_item(
  p_wsitemname IN VARCHAR2,
  p_tjitemname IN VARCHAR2,
  p_worker_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ws_item WHERE wsitemname = p_wsitemname;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO ws_item(id, wsitemname, tjitemname, worker_id, create_time) VALUES (seq_ws_item.nextval, p_wsitemname, p_tjitemname, p_worker_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
