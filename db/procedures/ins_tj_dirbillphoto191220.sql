-- Stores the photo of a returned guide sheet (in the row, or only its file name when saved to FTP); E0002 when the registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_dirbillphoto191220(
  p_reg_Id IN NUMBER,
  p_barcode IN VARCHAR2,
  p_PHOTO IN BLOB,
  p_FILE_NAME IN VARCHAR2,
  p_FTPCATALOGUE IN VARCHAR2,
  p_FTPUSERID IN VARCHAR2,
  p_FTPPASSWORD IN VARCHAR2,
  p_CREATE_BY IN NUMBER,
  p_SAVETYPE IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_reg_Id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tj_dirbillphoto(photo_id, reg_id, barcode, photo, file_name, ftpcatalogue, ftpuserid, ftppassword, savetype, create_by, create_time)
  VALUES (seq_tj_dirbillphoto.nextval, p_reg_Id, p_barcode, p_PHOTO, p_FILE_NAME, p_FTPCATALOGUE, p_FTPUSERID, p_FTPPASSWORD, p_SAVETYPE, p_CREATE_BY, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
