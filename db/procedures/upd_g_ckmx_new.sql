-- Changes a stock-out line: puts the old amount back and takes the new one; E0802 when the stock
-- does not cover it (nothing changes then), E0002 when the line is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_g_ckmx_new(
  p_g_ckmx_id IN NUMBER,
  p_g_ck_id IN NUMBER,
  p_wpbh IN VARCHAR2,
  p_gg IN VARCHAR2,
  p_dw IN NUMBER,
  p_dwsl IN NUMBER,
  p_ckid IN NUMBER,
  p_cksl IN NUMBER,
  p_bz IN VARCHAR2,
  p_modify_id IN NUMBER,
  p_modify_time IN DATE,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_SCPH IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  o g_ckmx%ROWTYPE;
  v_flag VARCHAR2(10);
BEGIN
  SELECT * INTO o FROM g_ckmx WHERE g_ckmx_id = p_g_ckmx_id;
  g_stock_take(o.wpbh, o.ckid, o.scph, -o.cksl, p_flag);
  g_stock_take(p_wpbh, p_ckid, p_SCPH, p_cksl, p_flag);
  IF p_flag <> '0' THEN
    g_stock_take(o.wpbh, o.ckid, o.scph, o.cksl, v_flag);
    RETURN;
  END IF;
  UPDATE g_ckmx SET g_ck_id = p_g_ck_id, wpbh = p_wpbh, gg = p_gg, dw = p_dw, dwsl = p_dwsl, ckid = p_ckid, cksl = p_cksl, bz = p_bz, modify_id = p_modify_id, modify_time = p_modify_time, place = p_place, "key" = p_key, is_show = p_is_show, is_default_show = p_is_default_show, SCPH = p_SCPH
   WHERE g_ckmx_id = p_g_ckmx_id;
  p_flag := '0';
EXCEPTION
  WHEN NO_DATA_FOUND THEN
    p_flag := 'E0002';
END;
$$
DELIMITER ;
