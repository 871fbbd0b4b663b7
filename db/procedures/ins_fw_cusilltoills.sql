-- Adds a row to fw_cusilltoills.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_cusilltoills(
  p_autoid IN NUMBER,
  p_ill_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_cusilltoills(dyid, autoid, ill_id)
  VALUES (seq_fw_cusilltoills.nextval, p_autoid, p_ill_id);
  p_flag := '0';
END;
$$
DELIMITER ;
