-- Changes a system parameter maintenance record; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_sys_para_mai_log(
  p_sys_para_mai_id IN NUMBER,
  p_sys_para_id IN NUMBER,
  p_developer_id IN NUMBER,
  p_para_record_data IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE jb_sys_para_mai_log SET sys_para_id = p_sys_para_id, developer_id = p_developer_id, para_record_data = p_para_record_data
   WHERE sys_para_mai_id = p_sys_para_mai_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
