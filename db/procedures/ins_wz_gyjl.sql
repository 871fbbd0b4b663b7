-- Adds a row to wz_gyjl.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wz_gyjl(
  p_wz_hy_reg_id IN NUMBER,
  p_jllx IN NUMBER,
  p_jlxm IN VARCHAR2,
  p_jlr IN NUMBER,
  p_WZ_GYJH_ID IN NUMBER,
  p_JLSJ IN VARCHAR2,
  p_xcgysj IN VARCHAR2,
  p_sfwc IN NUMBER,
  p_JLCS IN NUMBER,
  p_sfxs IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO wz_gyjl(wz_gyjl_id, wz_hy_reg_id, jllx, jlxm, jlr, wz_gyjh_id, jlsj, xcgysj, sfwc, jlcs, sfxs, memo)
  VALUES (seq_wz_gyjl.nextval, p_wz_hy_reg_id, p_jllx, p_jlxm, p_jlr, p_WZ_GYJH_ID, p_JLSJ, p_xcgysj, p_sfwc, p_JLCS, p_sfxs, p_memo);
  p_flag := '0';
END;
$$
DELIMITER ;
