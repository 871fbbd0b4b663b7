-- Takes p_sl of a consumable out of a store (a negative p_sl puts it back): lowers the current stock
-- on g_wp and what is left in the store of the stock-in line of that batch. E0802 when the stock
-- or the store's batch does not cover it. Used by the stock-out line procedures.
DELIMITER $$
CREATE OR REPLACE PROCEDURE g_stock_take(
  p_wpbh IN VARCHAR2,
  p_ckid IN NUMBER,
  p_scph IN VARCHAR2,
  p_sl IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
  v_kc NUMBER(10);
BEGIN
  SELECT max(dqkc) INTO v_kc FROM g_wp WHERE wpbh = p_wpbh;
  SELECT min(g_rkmx_id) INTO v_id FROM g_rkmx
   WHERE wpbh = p_wpbh AND ckid = p_ckid AND nvl(scph, ' ') = nvl(p_scph, ' ') AND (p_sl < 0 OR cksyl >= p_sl);
  IF v_id IS NULL OR nvl(v_kc, 0) < p_sl THEN
    p_flag := 'E0802';
    RETURN;
  END IF;
  UPDATE g_rkmx SET cksyl = cksyl - p_sl WHERE g_rkmx_id = v_id;
  UPDATE g_wp SET dqkc = dqkc - p_sl WHERE wpbh = p_wpbh;
  p_flag := '0';
END;
$$
DELIMITER ;
