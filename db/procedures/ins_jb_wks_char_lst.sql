-- Adds a workstation setting.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_wks_char_lst(
  p_wks_char_type_id IN NUMBER,
  p_char_values IN VARCHAR2,
  p_worker_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO jb_wks_char_lst(wks_id, wks_char_type_id, char_values, worker_id, create_time)
  VALUES (seq_jb_wks_char_lst.nextval, p_wks_char_type_id, p_char_values, p_worker_id, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
