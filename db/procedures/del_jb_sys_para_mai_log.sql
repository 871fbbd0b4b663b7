-- Deletes a system parameter maintenance record; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_sys_para_mai_log(
  p_sys_para_mai_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_sys_para_mai_log WHERE sys_para_mai_id = p_sys_para_mai_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
