-- Adds a row to fw_perssettoserbody.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_perssettoserbody(
  p_srvbodypers_id IN NUMBER,
  p_body_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_perssettoserbody(auto_id, srvbodypers_id, body_id)
  VALUES (seq_fw_perssettoserbody.nextval, p_srvbodypers_id, p_body_id);
  p_flag := '0';
END;
$$
DELIMITER ;
