-- Adds a row to fw_clienttoexpertlevel.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_clienttoexpertlevel(
  p_client_class_id IN NUMBER,
  p_exlevl_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_clienttoexpertlevel(compare_id, client_class_id, exlevl_id)
  VALUES (seq_fw_clienttoexpertlevel.nextval, p_client_class_id, p_exlevl_id);
  p_flag := '0';
END;
$$
DELIMITER ;
