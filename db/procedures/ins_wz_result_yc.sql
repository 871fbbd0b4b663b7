-- Adds a row to wz_result_yc.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wz_result_yc(
  p_wz_hy_reg_id IN NUMBER,
  p_yclx IN NUMBER,
  p_ycnr IN VARCHAR2,
  p_ysxm IN VARCHAR2,
  p_yszh IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_YCORILL_ID IN VARCHAR2,
  p_YCBZ IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO wz_result_yc(wz_result_yc_id, wz_hy_reg_id, yclx, ycnr, ysxm, yszh, memo, ycorill_id, ycbz)
  VALUES (seq_wz_result_yc.nextval, p_wz_hy_reg_id, p_yclx, p_ycnr, p_ysxm, p_yszh, p_memo, p_YCORILL_ID, p_YCBZ);
  p_flag := '0';
END;
$$
DELIMITER ;
