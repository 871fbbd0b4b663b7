-- Changes a row of fw_serverbodys; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_serverbodys(
  p_body_id IN NUMBER,
  p_bodytype_id IN NUMBER,
  p_srvboy_crerule_id IN NUMBER,
  p_body_name IN VARCHAR2,
  p_father IN NUMBER,
  p_isuse IN NUMBER,
  p_ismodifydel IN NUMBER,
  p_bodyrule_code IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_serverbodys SET bodytype_id = p_bodytype_id, srvboy_crerule_id = p_srvboy_crerule_id, body_name = p_body_name, father = p_father, isuse = p_isuse, ismodifydel = p_ismodifydel, bodyrule_code = p_bodyrule_code
   WHERE body_id = p_body_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
