-- Changes a stock-in line and the stock by the change of its amount; E0003 when more of it has
-- gone out than the new amount leaves (or it moves once some has gone out), E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_g_rkmx_new(
  p_g_rkmx_id IN NUMBER,
  p_g_rk_id IN NUMBER,
  p_wpbh IN VARCHAR2,
  p_gg IN VARCHAR2,
  p_dw IN NUMBER,
  p_dwsl IN NUMBER,
  p_rksl IN NUMBER,
  p_dj IN NUMBER,
  p_ghdw IN VARCHAR2,
  p_yhr IN VARCHAR2,
  p_cgr IN VARCHAR2,
  p_rkr IN VARCHAR2,
  p_ckid IN NUMBER,
  p_bz IN VARCHAR2,
  p_modify_id IN NUMBER,
  p_modify_time IN DATE,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_SCPH IN VARCHAR2,
  p_YXQ IN VARCHAR2,
  p_XSJ IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  o g_rkmx%ROWTYPE;
BEGIN
  SELECT * INTO o FROM g_rkmx WHERE g_rkmx_id = p_g_rkmx_id;
  IF o.cksyl - o.rksl + p_rksl < 0 OR (o.cksyl < o.rksl AND (o.wpbh <> p_wpbh OR o.ckid <> p_ckid)) THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  UPDATE g_rkmx SET g_rk_id = p_g_rk_id, wpbh = p_wpbh, gg = p_gg, dw = p_dw, dwsl = p_dwsl, rksl = p_rksl, dj = p_dj, ghdw = p_ghdw, yhr = p_yhr, cgr = p_cgr, rkr = p_rkr, ckid = p_ckid, bz = p_bz, modify_id = p_modify_id, modify_time = p_modify_time, place = p_place, "key" = p_key, is_show = p_is_show, is_default_show = p_is_default_show, SCPH = p_SCPH, YXQ = p_YXQ, XSJ = p_XSJ, syl = syl + p_rksl * (SELECT max(dwsl) FROM g_wp WHERE wpbh = p_wpbh) - o.rksl * (SELECT max(dwsl) FROM g_wp WHERE wpbh = o.wpbh), cksyl = cksyl + p_rksl - o.rksl
   WHERE g_rkmx_id = p_g_rkmx_id;
  UPDATE g_wp SET dqkc = dqkc - o.rksl WHERE wpbh = o.wpbh;
  UPDATE g_wp SET dqkc = nvl(dqkc, 0) + p_rksl WHERE wpbh = p_wpbh;
  p_flag := '0';
EXCEPTION
  WHEN NO_DATA_FOUND THEN
    p_flag := 'E0002';
END;
$$
DELIMITER ;
