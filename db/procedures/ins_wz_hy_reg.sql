-- Adds a registration of a member with its result type; returns its id; E0002 when the member is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_wz_hy_reg(
  p_wz_hyb_id IN NUMBER,
  p_jglx IN NUMBER,
  p_djr IN NUMBER,
  p_barcode IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_create_by IN NUMBER,
  p_djlx IN NUMBER,
  p_wz_hy_reg_id OUT NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM wz_hyb WHERE wz_hyb_id = p_wz_hyb_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO wz_hy_reg(wz_hy_reg_id, wz_hyb_id, barcode, jglx, djr, djlx, memo, create_by, create_time)
  VALUES (seq_wz_hy_reg.nextval, p_wz_hyb_id, p_barcode, p_jglx, p_djr, p_djlx, p_memo, p_create_by, sysdate);
  p_wz_hy_reg_id := seq_wz_hy_reg.currval;
  p_flag := '0';
END;
$$
DELIMITER ;
