-- Adds a row to fw_serbodypersettoills.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_serbodypersettoills(
  p_srvbodypers_id IN NUMBER,
  p_ill_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_serbodypersettoills(auto_id, srvbodypers_id, ill_id)
  VALUES (seq_fw_serbodypersettoills.nextval, p_srvbodypers_id, p_ill_id);
  p_flag := '0';
END;
$$
DELIMITER ;
