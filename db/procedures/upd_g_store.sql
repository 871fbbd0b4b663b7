-- Changes a store; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_g_store(
  p_g_store_id IN NUMBER,
  p_ckmc IN VARCHAR2,
  p_fzr IN VARCHAR2,
  p_cklx IN NUMBER,
  p_ckdz IN VARCHAR2,
  p_bz IN VARCHAR2,
  p_modify_id IN NUMBER,
  p_modify_time IN DATE,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_store WHERE ckmc = p_ckmc AND g_store_id <> p_g_store_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE g_store SET ckmc = p_ckmc, fzr = p_fzr, cklx = p_cklx, ckdz = p_ckdz, bz = p_bz, modify_id = p_modify_id, modify_time = p_modify_time, place = p_place, "key" = p_key, is_show = p_is_show, is_default_show = p_is_default_show, pym = f_pym(p_ckmc)
   WHERE g_store_id = p_g_store_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
