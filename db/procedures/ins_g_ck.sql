-- Adds a stock-out slip and returns its id; E0001 when the slip number is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_g_ck(
  p_cklx IN NUMBER,
  p_bz IN VARCHAR2,
  p_create_time IN DATE,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_ysdh IN VARCHAR2,
  p_ckrq IN DATE,
  p_je IN NUMBER,
  p_jbr IN VARCHAR2,
  p_lqr IN VARCHAR2,
  p_lybm IN VARCHAR2,
  p_create_id IN NUMBER,
  p_is_default_show IN NUMBER,
  p_flag OUT VARCHAR2,
  p_id OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_ck WHERE ysdh = p_ysdh;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO g_ck(g_ck_id, cklx, bz, create_time, "key", is_show, ysdh, ckrq, je, jbr, lqr, lybm, create_id, is_default_show, place)
  VALUES (seq_g_ck.nextval, p_cklx, p_bz, p_create_time, p_key, p_is_show, p_ysdh, p_ckrq, p_je, p_jbr, p_lqr, p_lybm, p_create_id, p_is_default_show, seq_g_ck.currval);
  p_id := seq_g_ck.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
