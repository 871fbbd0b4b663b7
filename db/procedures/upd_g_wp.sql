-- Changes a consumable; E0001 when its number is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_g_wp(
  p_g_wp_id IN NUMBER,
  p_wpbh IN VARCHAR2,
  p_wpmc IN VARCHAR2,
  p_wpsylb IN NUMBER,
  p_jhj IN NUMBER,
  p_chj IN NUMBER,
  p_zdkc IN NUMBER,
  p_tymc IN VARCHAR2,
  p_symc IN VARCHAR2,
  p_ywmc IN VARCHAR2,
  p_wpdw IN NUMBER,
  p_wpph IN VARCHAR2,
  p_wpyxq IN VARCHAR2,
  p_syyq IN NUMBER,
  p_ckfw IN VARCHAR2,
  p_zysx IN VARCHAR2,
  p_scqy IN VARCHAR2,
  p_scxkz IN VARCHAR2,
  p_zsbh IN VARCHAR2,
  p_bzbh IN VARCHAR2,
  p_pzrq IN VARCHAR2,
  p_xgrq IN VARCHAR2,
  p_ys IN VARCHAR2,
  p_gg IN VARCHAR2,
  p_bz IN VARCHAR2,
  p_modify_by IN NUMBER,
  p_modify_time IN DATE,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_dwsl IN NUMBER,
  p_wpczlx IN NUMBER,
  p_wpsyytfl IN NUMBER,
  p_wpxzzl IN NUMBER,
  p_wpxdw IN NUMBER,
  p_zdlyl IN NUMBER,
  p_xhgzr IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_wp WHERE wpbh = p_wpbh AND g_wp_id <> p_g_wp_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE g_wp SET wpbh = p_wpbh, wpmc = p_wpmc, wpsylb = p_wpsylb, jhj = p_jhj, chj = p_chj, zdkc = p_zdkc, tymc = p_tymc, symc = p_symc, ywmc = p_ywmc, wpdw = p_wpdw, wpph = p_wpph, wpyxq = p_wpyxq, syyq = p_syyq, ckfw = p_ckfw, zysx = p_zysx, scqy = p_scqy, scxkz = p_scxkz, zsbh = p_zsbh, bzbh = p_bzbh, pzrq = p_pzrq, xgrq = p_xgrq, ys = p_ys, gg = p_gg, bz = p_bz, modify_by = p_modify_by, modify_time = p_modify_time, place = p_place, "key" = p_key, is_show = p_is_show, is_default_show = p_is_default_show, dwsl = p_dwsl, wpczlx = p_wpczlx, wpsyytfl = p_wpsyytfl, wpxzzl = p_wpxzzl, wpxdw = p_wpxdw, zdlyl = p_zdlyl, xhgzr = p_xhgzr, pym = f_pym(p_wpmc)
   WHERE g_wp_id = p_g_wp_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
