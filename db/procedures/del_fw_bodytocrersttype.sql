-- Deletes a row of fw_bodytocrersttype; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_fw_bodytocrersttype(
  p_bodytocrersttype_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM fw_bodytocrersttype WHERE bodytocrersttype_id = p_bodytocrersttype_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
