-- Deletes a row of fw_bodycreaterule; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_fw_bodycreaterule(
  p_srvboy_crerule_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM fw_bodycreaterule WHERE srvboy_crerule_id = p_srvboy_crerule_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
