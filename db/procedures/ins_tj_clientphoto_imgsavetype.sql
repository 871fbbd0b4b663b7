-- Stores a client report image record (file name and how it is saved); E0002 when the registration is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_TJ_CLIENTPHOTO_imgsavetype(
  p_Reg_id IN NUMBER,
  p_CREATE_BY IN NUMBER,
  p_MODIFY_BY IN NUMBER,
  p_Use_state_id IN NUMBER,
  p_Createtime IN DATE,
  p_Memo IN VARCHAR2,
  p_MEMO_SJ IN VARCHAR2,
  p_MEMO_JG IN VARCHAR2,
  p_PACS_HIT IN VARCHAR2,
  p_FILE_NAME IN VARCHAR2,
  p_FTPUSERID IN VARCHAR2,
  p_FTPPASSWORD IN VARCHAR2,
  p_IMAGESAVETYPE IN VARCHAR2,
  p_IMAGETYPE IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_regist WHERE reg_id = p_Reg_id;
  IF n = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  INSERT INTO tj_clientphoto(photo_id, reg_id, create_by, modify_by, use_state_id, createtime, memo, memo_sj, memo_jg, pacs_hit, file_name, ftpuserid, ftppassword, imagesavetype, imagetype)
  VALUES (seq_tj_clientphoto.nextval, p_Reg_id, p_CREATE_BY, p_MODIFY_BY, p_Use_state_id, p_Createtime, p_Memo, p_MEMO_SJ, p_MEMO_JG, p_PACS_HIT, p_FILE_NAME, p_FTPUSERID, p_FTPPASSWORD, p_IMAGESAVETYPE, p_IMAGETYPE);
  p_flag := '0';
END;
$$
DELIMITER ;
