-- Adds a row to fw_bodytotimerule.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_bodytotimerule(
  p_timerule_name_id IN NUMBER,
  p_body_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_bodytotimerule(srvcretotimerule_id, timerule_name_id, body_id)
  VALUES (seq_fw_bodytotimerule.nextval, p_timerule_name_id, p_body_id);
  p_flag := '0';
END;
$$
DELIMITER ;
