-- Adds a row to wz_hy_mcjlb.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wz_hy_mcjlb(
  p_wz_hyb_id IN NUMBER,
  p_GLFA IN NUMBER,
  p_TJRQ IN VARCHAR2,
  p_TJTC IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO wz_hy_mcjlb(wz_hy_mcjlb_id, wz_hyb_id, glfa, tjrq, tjtc)
  VALUES (seq_wz_hy_mcjlb.nextval, p_wz_hyb_id, p_GLFA, p_TJRQ, p_TJTC);
  p_flag := '0';
END;
$$
DELIMITER ;
