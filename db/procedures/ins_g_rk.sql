-- Adds a stock-in slip and returns its id; E0001 when the slip number is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_g_rk(
  p_bz IN VARCHAR2,
  p_create_id IN NUMBER,
  p_create_time IN DATE,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_rkdh IN VARCHAR2,
  p_shrq IN DATE,
  p_je IN NUMBER,
  p_jbr IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_id OUT NUMBER)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_rk WHERE rkdh = p_rkdh;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO g_rk(g_rk_id, bz, create_id, create_time, "key", is_show, is_default_show, rkdh, shrq, je, jbr, place)
  VALUES (seq_g_rk.nextval, p_bz, p_create_id, p_create_time, p_key, p_is_show, p_is_default_show, p_rkdh, p_shrq, p_je, p_jbr, seq_g_rk.currval);
  p_id := seq_g_rk.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
