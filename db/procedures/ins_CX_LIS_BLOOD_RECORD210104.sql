-- Records that the laboratory received a sample tube, with the receiver's signature record.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_CX_LIS_BLOOD_RECORD210104(
  p_sign_id IN NUMBER,
  p_NAME IN VARCHAR2,
  p_ACCOUNTCODE IN VARCHAR2,
  p_LISBARCODE IN VARCHAR2,
  p_CONTENT IN VARCHAR2,
  p_BATCH IN VARCHAR2,
  p_CNAME IN VARCHAR2,
  p_CSEX IN VARCHAR2,
  p_CAGE IN VARCHAR2,
  p_BARCODE IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO cx_lis_blood_record(cx_lis_id, sign_id, name, accountcode, lisbarcode, content, batch, cname, csex, cage, barcode, datetime)
  VALUES (seq_cx_lis_blood_record.nextval, p_sign_id, p_NAME, p_ACCOUNTCODE, p_LISBARCODE, p_CONTENT, p_BATCH, p_CNAME, p_CSEX, p_CAGE, p_BARCODE, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
