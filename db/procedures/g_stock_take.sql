-- Takes p_sl of a consumable out of a store (a negative p_sl puts it back): lowers the current stock
-- on g_wp and what is left in the store of the stock-in lines of that batch, oldest line first (a
-- return refills the newest line taken from first). E0802 when the stock or the store's batch does
-- not cover it. Used by the stock-out line procedures.
DELIMITER $$
CREATE OR REPLACE PROCEDURE g_stock_take(
  p_wpbh IN VARCHAR2,
  p_ckid IN NUMBER,
  p_scph IN VARCHAR2,
  p_sl IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  v_kc NUMBER(10);
  v_n NUMBER(10);
  v_have NUMBER(10);
  v_left NUMBER(10);
  v_part NUMBER(10);
BEGIN
  SELECT max(dqkc) INTO v_kc FROM g_wp WHERE wpbh = p_wpbh;
  SELECT count(*), nvl(sum(cksyl), 0) INTO v_n, v_have FROM g_rkmx
   WHERE wpbh = p_wpbh AND ckid = p_ckid AND nvl(scph, ' ') = nvl(p_scph, ' ');
  IF v_n = 0 OR (p_sl > 0 AND (v_have < p_sl OR nvl(v_kc, 0) < p_sl)) THEN
    p_flag := 'E0802';
    RETURN;
  END IF;
  v_left := abs(p_sl);
  IF p_sl > 0 THEN
    FOR r IN (SELECT g_rkmx_id, cksyl FROM g_rkmx
               WHERE wpbh = p_wpbh AND ckid = p_ckid AND nvl(scph, ' ') = nvl(p_scph, ' ') AND cksyl > 0 ORDER BY g_rkmx_id) LOOP
      EXIT WHEN v_left <= 0;
      v_part := least(r.cksyl, v_left);
      UPDATE g_rkmx SET cksyl = cksyl - v_part WHERE g_rkmx_id = r.g_rkmx_id;
      v_left := v_left - v_part;
    END LOOP;
  ELSE
    FOR r IN (SELECT g_rkmx_id, rksl - cksyl gap FROM g_rkmx
               WHERE wpbh = p_wpbh AND ckid = p_ckid AND nvl(scph, ' ') = nvl(p_scph, ' ') AND cksyl < rksl ORDER BY g_rkmx_id DESC) LOOP
      EXIT WHEN v_left <= 0;
      v_part := least(r.gap, v_left);
      UPDATE g_rkmx SET cksyl = cksyl + v_part WHERE g_rkmx_id = r.g_rkmx_id;
      v_left := v_left - v_part;
    END LOOP;
    IF v_left > 0 THEN
      UPDATE g_rkmx SET cksyl = cksyl + v_left
       WHERE g_rkmx_id = (SELECT max(g_rkmx_id) FROM g_rkmx WHERE wpbh = p_wpbh AND ckid = p_ckid AND nvl(scph, ' ') = nvl(p_scph, ' '));
    END IF;
  END IF;
  UPDATE g_wp SET dqkc = dqkc - p_sl WHERE wpbh = p_wpbh;
  p_flag := '0';
END;
$$
DELIMITER ;
