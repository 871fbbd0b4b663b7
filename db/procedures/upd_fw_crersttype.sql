-- Changes a row of fw_crersttype; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_crersttype(
  p_creresttype_id IN NUMBER,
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
  UPDATE fw_crersttype SET creresttype_name = p_creresttype_name, typetoviewname = p_typetoviewname, crerstfidname = p_crerstfidname, decondfield = p_decondfield, condfidbarcode = p_condfidbarcode, condfidcid = p_condfidcid, condfidgrpcode = p_condfidgrpcode, condfidempcode = p_condfidempcode, selectfid1 = p_selectfid1, selectfid2 = p_selectfid2, selectfid3 = p_selectfid3, selectfid4 = p_selectfid4, autodelrcdnums = p_autodelrcdnums, isusereflect = p_isusereflect, dllname = p_dllname, functionname = p_functionname, parameter1 = p_parameter1, parameter2 = p_parameter2, parameter3 = p_parameter3, parameter4 = p_parameter4, defaultsplit = p_defaultsplit, extendfid1 = p_extendfid1, extendfid2 = p_extendfid2, extendfid3 = p_extendfid3, extendfid4 = p_extendfid4
   WHERE creresttype_id = p_creresttype_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
