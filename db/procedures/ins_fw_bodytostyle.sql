-- Adds a row to fw_bodytostyle.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_bodytostyle(
  p_sercreate_id IN NUMBER,
  p_body_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_bodytostyle(bodytostyle_id, sercreate_id, body_id, isdefault)
  VALUES (seq_fw_bodytostyle.nextval, p_sercreate_id, p_body_id, p_isdefault);
  p_flag := '0';
END;
$$
DELIMITER ;
