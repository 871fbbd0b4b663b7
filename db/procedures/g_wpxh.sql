-- The daily consumption run: every consumable with a per-day rule (g_xmdyhc.sygzlx 2009, 每天消耗规则)
-- has its daily amount recorded as consumed and taken off what is left out of the store.
DELIMITER $$
CREATE OR REPLACE PROCEDURE G_WPXH()
AS
BEGIN
  FOR r IN (SELECT g.g_wp_id, sum(t.syjl) sl FROM g_xmdyhc t JOIN g_wp g ON g.wpbh = t.wpbh WHERE t.sygzlx = 2009 GROUP BY g.g_wp_id) LOOP
    INSERT INTO g_wpxhqkmxb(g_wpxhqkmxb_id, g_wp_id, xhsj, xhsl, xhgz, memo)
    VALUES (seq_g_wpxhqkmxb.nextval, r.g_wp_id, sysdate, r.sl, '每天消耗规则', NULL);
    UPDATE g_wpxhqkb SET wpsyckl = wpsyckl - r.sl, xhzl = xhzl + r.sl, zhxhsj = sysdate WHERE g_wp_id = r.g_wp_id;
  END LOOP;
END;
$$
DELIMITER ;
