-- Changes a row of fw_gradetoserver; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_gradetoserver(
  p_gradesvr_id IN NUMBER,
  p_client_class_id IN NUMBER,
  p_body_id IN NUMBER,
  p_isuse IN NUMBER,
  p_isdefault IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_gradetoserver SET client_class_id = p_client_class_id, body_id = p_body_id, isuse = p_isuse, isdefault = p_isdefault
   WHERE gradesvr_id = p_gradesvr_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
