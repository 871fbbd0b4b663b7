-- Adds a row to wz_result_item.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wz_result_item(
  p_wz_hy_reg_id IN NUMBER,
  p_xmlx IN NUMBER,
  p_xmmc IN VARCHAR2,
  p_xmjg IN VARCHAR2,
  p_xmjgzt IN VARCHAR2,
  p_sfyc IN NUMBER,
  p_ckfw IN VARCHAR2,
  p_xmms IN VARCHAR2,
  p_bz IN VARCHAR2,
  p_lrr IN VARCHAR2,
  p_xgr IN VARCHAR2,
  p_lrrzh IN VARCHAR2,
  p_xgrzh IN VARCHAR2,
  p_lrrlx IN NUMBER,
  p_xgrlx IN NUMBER,
  p_place IN NUMBER,
  p_XMID IN NUMBER,
  p_tplj IN VARCHAR2,
  p_XMLXMC IN VARCHAR2,
  p_XMJGIDS IN VARCHAR2,
  p_XMDW IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO wz_result_item(wz_result_item_id, wz_hy_reg_id, xmlx, xmmc, xmjg, xmjgzt, sfyc, ckfw, xmms, bz, lrr, xgr, lrrzh, xgrzh, lrrlx, xgrlx, place, xmid, tplj, xmlxmc, xmjgids, xmdw, jcsj, cjsj)
  VALUES (seq_wz_result_item.nextval, p_wz_hy_reg_id, p_xmlx, p_xmmc, p_xmjg, p_xmjgzt, p_sfyc, p_ckfw, p_xmms, p_bz, p_lrr, p_xgr, p_lrrzh, p_xgrzh, p_lrrlx, p_xgrlx, p_place, p_XMID, p_tplj, p_XMLXMC, p_XMJGIDS, p_XMDW, sysdate, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
