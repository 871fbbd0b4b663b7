-- Adds a consumable; E0001 when its number is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_g_wp(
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
  p_create_by IN NUMBER,
  p_create_time IN DATE,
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
  SELECT count(*) INTO n FROM g_wp WHERE wpbh = p_wpbh;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO g_wp(g_wp_id, wpbh, wpmc, wpsylb, jhj, chj, zdkc, tymc, symc, ywmc, wpdw, wpph, wpyxq, syyq, ckfw, zysx, scqy, scxkz, zsbh, bzbh, pzrq, xgrq, ys, gg, bz, create_by, create_time, "key", is_show, is_default_show, dwsl, wpczlx, wpsyytfl, wpxzzl, wpxdw, zdlyl, xhgzr, place, pym, dqkc)
  VALUES (seq_g_wp.nextval, p_wpbh, p_wpmc, p_wpsylb, p_jhj, p_chj, p_zdkc, p_tymc, p_symc, p_ywmc, p_wpdw, p_wpph, p_wpyxq, p_syyq, p_ckfw, p_zysx, p_scqy, p_scxkz, p_zsbh, p_bzbh, p_pzrq, p_xgrq, p_ys, p_gg, p_bz, p_create_by, p_create_time, p_key, p_is_show, p_is_default_show, p_dwsl, p_wpczlx, p_wpsyytfl, p_wpxzzl, p_wpxdw, p_zdlyl, p_xhgzr, seq_g_wp.currval, f_pym(p_wpmc), 0);
  p_flag := '0';
END;
$$
DELIMITER ;
