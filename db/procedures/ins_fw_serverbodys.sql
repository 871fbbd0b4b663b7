-- Adds a row to fw_serverbodys.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_serverbodys(
  p_bodytype_id IN NUMBER,
  p_srvboy_crerule_id IN NUMBER,
  p_body_name IN VARCHAR2,
  p_father IN NUMBER,
  p_isuse IN NUMBER,
  p_ismodifydel IN NUMBER,
  p_bodyrule_code IN VARCHAR2,
  p_create_by_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_serverbodys(body_id, bodytype_id, srvboy_crerule_id, body_name, father, isuse, ismodifydel, bodyrule_code, create_by_id, create_time)
  VALUES (seq_fw_serverbodys.nextval, p_bodytype_id, p_srvboy_crerule_id, p_body_name, p_father, p_isuse, p_ismodifydel, p_bodyrule_code, p_create_by_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
