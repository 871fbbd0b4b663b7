-- Adds a row to fw_reg_srvbody.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_reg_srvbody(
  p_reg_id IN NUMBER,
  p_body_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_reg_srvbody(reg_srvbody_id, reg_id, body_id, is_finished)
  VALUES (seq_fw_reg_srvbody.nextval, p_reg_id, p_body_id, 0);
  p_flag := '0';
END;
$$
DELIMITER ;
