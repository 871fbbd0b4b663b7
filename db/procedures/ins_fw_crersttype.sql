-- Adds a row to fw_crersttype.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_crersttype(
  p_creresttype_name IN VARCHAR2,
  p_typetoviewname IN VARCHAR2,
  p_crerstfidname IN VARCHAR2,
  p_decondfield IN VARCHAR2,
  p_condfidbarcode IN VARCHAR2,
  p_condfidcid IN VARCHAR2,
  p_condfidgrpcode IN VARCHAR2,
  p_condfidempcode IN VARCHAR2,
  p_selectfid1 IN VARCHAR2,
  p_selectfid2 IN VARCHAR2,
  p_selectfid3 IN VARCHAR2,
  p_selectfid4 IN VARCHAR2,
  p_autodelrcdnums IN NUMBER,
  p_isusereflect IN NUMBER,
  p_dllname IN VARCHAR2,
  p_functionname IN VARCHAR2,
  p_parameter1 IN VARCHAR2,
  p_parameter2 IN VARCHAR2,
  p_parameter3 IN VARCHAR2,
  p_parameter4 IN VARCHAR2,
  p_defaultsplit IN VARCHAR2,
  p_extendfid1 IN VARCHAR2,
  p_extendfid2 IN VARCHAR2,
  p_extendfid3 IN VARCHAR2,
  p_extendfid4 IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_crersttype(creresttype_id, creresttype_name, typetoviewname, crerstfidname, decondfield, condfidbarcode, condfidcid, condfidgrpcode, condfidempcode, selectfid1, selectfid2, selectfid3, selectfid4, autodelrcdnums, isusereflect, dllname, functionname, parameter1, parameter2, parameter3, parameter4, defaultsplit, extendfid1, extendfid2, extendfid3, extendfid4)
  VALUES (seq_fw_crersttype.nextval, p_creresttype_name, p_typetoviewname, p_crerstfidname, p_decondfield, p_condfidbarcode, p_condfidcid, p_condfidgrpcode, p_condfidempcode, p_selectfid1, p_selectfid2, p_selectfid3, p_selectfid4, p_autodelrcdnums, p_isusereflect, p_dllname, p_functionname, p_parameter1, p_parameter2, p_parameter3, p_parameter4, p_defaultsplit, p_extendfid1, p_extendfid2, p_extendfid3, p_extendfid4);
  p_flag := '0';
END;
$$
DELIMITER ;
