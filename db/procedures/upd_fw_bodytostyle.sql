-- Changes a row of fw_bodytostyle; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_bodytostyle(
  p_bodytostyle_id IN NUMBER,
  p_sercreate_id IN NUMBER,
  p_body_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_bodytostyle SET sercreate_id = p_sercreate_id, body_id = p_body_id, isdefault = p_isdefault
   WHERE bodytostyle_id = p_bodytostyle_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
