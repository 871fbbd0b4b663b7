-- Adds a stock-in line: its amount is added to the consumable's current stock and is what is left
-- of the line in its store (cksyl); syl is what is left of it not yet consumed, in small units
-- (its amount times the consumable's dwsl).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_g_rkmx_new(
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
  p_create_id IN NUMBER,
  p_create_time IN DATE,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_SCPH IN VARCHAR2,
  p_YXQ IN VARCHAR2,
  p_XSJ IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO g_rkmx(g_rkmx_id, g_rk_id, wpbh, gg, dw, dwsl, rksl, dj, ghdw, yhr, cgr, rkr, ckid, bz, create_id, create_time, "key", is_show, is_default_show, SCPH, YXQ, XSJ, place, syl, cksyl)
  VALUES (seq_g_rkmx.nextval, p_g_rk_id, p_wpbh, p_gg, p_dw, p_dwsl, p_rksl, p_dj, p_ghdw, p_yhr, p_cgr, p_rkr, p_ckid, p_bz, p_create_id, p_create_time, p_key, p_is_show, p_is_default_show, p_SCPH, p_YXQ, p_XSJ, seq_g_rkmx.currval, p_rksl * (SELECT max(dwsl) FROM g_wp WHERE wpbh = p_wpbh), p_rksl);
  UPDATE g_wp SET dqkc = nvl(dqkc, 0) + p_rksl WHERE wpbh = p_wpbh;
  p_flag := '0';
END;
$$
DELIMITER ;
