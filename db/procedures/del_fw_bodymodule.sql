-- Deletes a row of fw_bodymodule; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_fw_bodymodule(
  p_body_mod_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM fw_bodymodule WHERE body_mod_id = p_body_mod_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
