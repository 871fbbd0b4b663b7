-- Adds a store; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_g_store(
  p_ckmc IN VARCHAR2,
  p_fzr IN VARCHAR2,
  p_cklx IN NUMBER,
  p_ckdz IN VARCHAR2,
  p_bz IN VARCHAR2,
  p_create_id IN NUMBER,
  p_create_time IN DATE,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_default_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM g_store WHERE ckmc = p_ckmc;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO g_store(g_store_id, ckmc, fzr, cklx, ckdz, bz, create_id, create_time, "key", is_show, is_default_show, place, pym)
  VALUES (seq_g_store.nextval, p_ckmc, p_fzr, p_cklx, p_ckdz, p_bz, p_create_id, p_create_time, p_key, p_is_show, p_is_default_show, seq_g_store.currval, f_pym(p_ckmc));
  p_flag := '0';
END;
$$
DELIMITER ;
