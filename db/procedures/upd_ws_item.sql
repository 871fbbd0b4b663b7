-- Changes a worksheet item mapping; E0001 when the worksheet name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ws_item(
  p_id IN NUMBER,
  p_wsitemname IN VARCHAR2,
  p_tjitemname IN VARCHAR2,
  p_worker_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ws_item WHERE wsitemname = p_wsitemname AND id <> p_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE ws_item SET wsitemname = p_wsitemname, tjitemname = p_tjitemname, worker_id = p_worker_id WHERE id = p_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
