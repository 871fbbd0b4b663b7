-- Changes a stock-in slip; E0001 when the slip number is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_g_rk(
  p_g_rk_id IN NUMBER,
  p_bz IN VARCHAR2,
  p_modify_id IN NUMBER,
  p_modify_time IN DATE,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_rkdh IN VARCHAR2,
  p_shrq IN DATE,
  p_je IN NUMBER,
  p_jbr IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_rk WHERE rkdh = p_rkdh AND g_rk_id <> p_g_rk_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE g_rk SET bz = p_bz, modify_id = p_modify_id, modify_time = p_modify_time, place = p_place, "key" = p_key, is_show = p_is_show, is_default_show = p_is_default_show, rkdh = p_rkdh, shrq = p_shrq, je = p_je, jbr = p_jbr
   WHERE g_rk_id = p_g_rk_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
