-- Deletes a health-service parameter; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jk_sys_para(
  p_para_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jk_sys_para WHERE para_id = p_para_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
