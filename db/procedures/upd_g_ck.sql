-- Changes a stock-out slip; E0001 when the slip number is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_g_ck(
  p_g_ck_id IN NUMBER,
  p_cklx IN NUMBER,
  p_bz IN VARCHAR2,
  p_modify_time IN DATE,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_ysdh IN VARCHAR2,
  p_ckrq IN DATE,
  p_je IN NUMBER,
  p_jbr IN VARCHAR2,
  p_lqr IN VARCHAR2,
  p_lybm IN VARCHAR2,
  p_modify_id IN NUMBER,
  p_is_default_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_ck WHERE ysdh = p_ysdh AND g_ck_id <> p_g_ck_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE g_ck SET cklx = p_cklx, bz = p_bz, modify_time = p_modify_time, place = p_place, "key" = p_key, is_show = p_is_show, ysdh = p_ysdh, ckrq = p_ckrq, je = p_je, jbr = p_jbr, lqr = p_lqr, lybm = p_lybm, modify_id = p_modify_id, is_default_show = p_is_default_show
   WHERE g_ck_id = p_g_ck_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
