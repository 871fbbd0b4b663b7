-- Adds a row to fw_cusillstohtml.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_cusillstohtml(
  p_autoid IN NUMBER,
  p_crersthtml_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_cusillstohtml(compare_id, autoid, crersthtml_id)
  VALUES (seq_fw_cusillstohtml.nextval, p_autoid, p_crersthtml_id);
  p_flag := '0';
END;
$$
DELIMITER ;
