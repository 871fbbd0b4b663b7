-- Adds a row to fw_batch_srvbody.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_batch_srvbody(
  p_gr_batch_id IN NUMBER,
  p_body_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_batch_srvbody(batch_srvbody_id, gr_batch_id, body_id)
  VALUES (seq_fw_batch_srvbody.nextval, p_gr_batch_id, p_body_id);
  p_flag := '0';
END;
$$
DELIMITER ;
