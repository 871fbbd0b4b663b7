-- Adds a stock-out line and takes its amount out of the store; E0802 when the stock does not cover it.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_g_ckmx_new(
  p_g_ck_id IN NUMBER,
  p_wpbh IN VARCHAR2,
  p_gg IN VARCHAR2,
  p_dw IN NUMBER,
  p_dwsl IN NUMBER,
  p_ckid IN NUMBER,
  p_cksl IN NUMBER,
  p_bz IN VARCHAR2,
  p_create_id IN NUMBER,
  p_create_time IN DATE,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_SCPH IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  g_stock_take(p_wpbh, p_ckid, p_SCPH, p_cksl, p_flag);
  IF p_flag <> '0' THEN
    RETURN;
  END IF;
  INSERT INTO g_ckmx(g_ckmx_id, g_ck_id, wpbh, gg, dw, dwsl, ckid, cksl, bz, create_id, create_time, "key", is_show, is_default_show, SCPH, place)
  VALUES (seq_g_ckmx.nextval, p_g_ck_id, p_wpbh, p_gg, p_dw, p_dwsl, p_ckid, p_cksl, p_bz, p_create_id, p_create_time, p_key, p_is_show, p_is_default_show, p_SCPH, seq_g_ckmx.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
