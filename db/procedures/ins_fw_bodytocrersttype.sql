-- Adds a row to fw_bodytocrersttype.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_bodytocrersttype(
  p_body_id IN NUMBER,
  p_creresttype_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_bodytocrersttype(bodytocrersttype_id, body_id, creresttype_id, isdefault, isuse)
  VALUES (seq_fw_bodytocrersttype.nextval, p_body_id, p_creresttype_id, p_isdefault, p_isuse);
  p_flag := '0';
END;
$$
DELIMITER ;
