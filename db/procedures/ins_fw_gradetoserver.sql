-- Adds a row to fw_gradetoserver.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_gradetoserver(
  p_client_class_id IN NUMBER,
  p_body_id IN NUMBER,
  p_isuse IN NUMBER,
  p_isdefault IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_gradetoserver(gradesvr_id, client_class_id, body_id, isuse, isdefault)
  VALUES (seq_fw_gradetoserver.nextval, p_client_class_id, p_body_id, p_isuse, p_isdefault);
  p_flag := '0';
END;
$$
DELIMITER ;
