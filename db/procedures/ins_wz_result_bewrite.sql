-- Adds a row to wz_result_bewrite.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wz_result_bewrite(
  p_wz_hy_reg_id IN NUMBER,
  p_ztlxmc IN VARCHAR2,
  p_nr IN CLOB,
  p_bz IN VARCHAR2,
  p_lrr IN VARCHAR2,
  p_xgr IN VARCHAR2,
  p_lrrzh IN VARCHAR2,
  p_xgrzh IN VARCHAR2,
  p_lrrlx IN NUMBER,
  p_xgrlx IN NUMBER,
  p_tplj IN VARCHAR2,
  p_sfyc IN NUMBER,
  p_sfwc IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO wz_result_bewrite(wz_result_bewrite_id, wz_hy_reg_id, ztlxmc, nr, bz, lrr, xgr, lrrzh, xgrzh, lrrlx, xgrlx, tplj, sfyc, sfwc, place, cjsj)
  VALUES (seq_wz_result_bewrite.nextval, p_wz_hy_reg_id, p_ztlxmc, p_nr, p_bz, p_lrr, p_xgr, p_lrrzh, p_xgrzh, p_lrrlx, p_xgrlx, p_tplj, p_sfyc, p_sfwc, seq_wz_result_bewrite.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
