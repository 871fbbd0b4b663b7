-- Adds an abnormal result for the member check-up with the given barcode; E0002 when no such check-up.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wz_result_yc_zyl(
  p_barcode IN VARCHAR2,
  p_yclx IN NUMBER,
  p_ycnr IN VARCHAR2,
  p_ysxm IN VARCHAR2,
  p_yszh IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_YCORILL_ID IN VARCHAR2,
  p_YCBZ IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  v_id NUMBER(10);
BEGIN
  SELECT max(wz_hy_reg_id) INTO v_id FROM wz_hy_reg WHERE barcode = p_barcode;
  IF v_id IS NULL THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO wz_result_yc(wz_result_yc_id, wz_hy_reg_id, yclx, ycnr, ysxm, yszh, ycrq, memo, ycorill_id, ycbz)
  VALUES (seq_wz_result_yc.nextval, v_id, p_yclx, p_ycnr, p_ysxm, p_yszh, sysdate, p_memo, p_YCORILL_ID, p_YCBZ);
  p_flag := '0';
END;
$$
DELIMITER ;
