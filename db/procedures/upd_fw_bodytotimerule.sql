-- Changes a row of fw_bodytotimerule; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_bodytotimerule(
  p_srvcretotimerule_id IN NUMBER,
  p_timerule_name_id IN NUMBER,
  p_body_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_bodytotimerule SET timerule_name_id = p_timerule_name_id, body_id = p_body_id
   WHERE srvcretotimerule_id = p_srvcretotimerule_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
