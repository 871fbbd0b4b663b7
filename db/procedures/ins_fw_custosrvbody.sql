-- Adds a row to fw_custosrvbody.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_custosrvbody(
  p_cid IN NUMBER,
  p_body_id IN NUMBER,
  p_isdefault IN NUMBER,
  p_isuse IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_custosrvbody(custosrvbody_id, cid, body_id, isdefault, isuse)
  VALUES (seq_fw_custosrvbody.nextval, p_cid, p_body_id, p_isdefault, p_isuse);
  p_flag := '0';
END;
$$
DELIMITER ;
