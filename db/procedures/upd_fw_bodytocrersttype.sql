-- Changes a row of fw_bodytocrersttype; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_bodytocrersttype(
  p_bodytocrersttype_id IN NUMBER,
  p_body_id IN NUMBER,
  p_creresttype_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_place IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_bodytocrersttype SET body_id = p_body_id, creresttype_id = p_creresttype_id, isdefault = p_isdefault, isuse = p_isuse, place = p_place
   WHERE bodytocrersttype_id = p_bodytocrersttype_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
