-- The barcode whose summary starts next: the earliest confirmed registration with no main check yet, matching p_wherestr
-- (applied to tj_regist r), not held by another worker in tj_main_check_cache. p_gettype 1 picks for the automatic summary,
-- 2 for a doctor by hand; the pick is held for the worker under that cache type. '' when there is none.
DELIMITER $$
CREATE OR REPLACE PROCEDURE GetCanMainCheckBracode(
  p_wherestr IN VARCHAR2,
  p_gettype IN NUMBER,
  p_worker_id IN NUMBER,
  p_barcode OUT VARCHAR2)
AS
BEGIN
  SET @gcmc_reg_id = NULL;
  EXECUTE IMMEDIATE 'SELECT r.reg_id INTO @gcmc_reg_id FROM tj_finish_confirm f JOIN tj_regist r ON r.reg_id = f.reg_id'
    || ' WHERE NOT EXISTS (SELECT 1 FROM tj_main_check_cache c WHERE c.reg_id = r.reg_id AND c.worker_id <> ?)'
    || ' AND NOT EXISTS (SELECT 1 FROM zj_main_check m WHERE m.reg_id = r.reg_id) ' || nvl(p_wherestr, '')
    || ' ORDER BY f.confirm_date, f.tj_finish_confirm_id LIMIT 1' USING p_worker_id;
  IF @gcmc_reg_id IS NULL THEN
    p_barcode := '';
    RETURN;
  END IF;
  DELETE FROM tj_main_check_cache WHERE reg_id = @gcmc_reg_id AND worker_id = p_worker_id;
  INSERT INTO tj_main_check_cache(worker_id, reg_id, cache_type, create_time) VALUES (p_worker_id, @gcmc_reg_id, p_gettype, sysdate);
  SELECT barcode INTO p_barcode FROM tj_regist WHERE reg_id = @gcmc_reg_id;
END;
$$
DELIMITER ;
