-- Adds a row to g_xmdyhc, with the instrument its consumable is used on (yq, g_wp.syyq).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_g_xmdyhc(
  p_sygzlx IN NUMBER,
  p_xmbh IN NUMBER,
  p_syjl IN NUMBER,
  p_jldw IN NUMBER,
  p_ksl IN NUMBER,
  p_bz IN VARCHAR2,
  p_create_id IN NUMBER,
  p_create_time IN DATE,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_ycwpbh IN VARCHAR2,
  p_ycsyjl IN NUMBER,
  p_ycjldw IN NUMBER,
  p_wpbh IN VARCHAR2,
  p_rc IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  v_id := seq_g_xmdyhc.nextval;
  INSERT INTO g_xmdyhc(g_xmdyhc_id, sygzlx, xmbh, syjl, jldw, ksl, bz, create_id, create_time, "key", is_show, is_default_show, ycwpbh, ycsyjl, ycjldw, wpbh, rc, place, yq)
  VALUES (v_id, p_sygzlx, p_xmbh, p_syjl, p_jldw, p_ksl, p_bz, p_create_id, p_create_time, p_key, p_is_show, p_is_default_show, p_ycwpbh, p_ycsyjl, p_ycjldw, p_wpbh, p_rc, v_id,
          (SELECT max(syyq) FROM g_wp WHERE wpbh = p_wpbh));
  p_flag := '0';
END;
$$
DELIMITER ;
