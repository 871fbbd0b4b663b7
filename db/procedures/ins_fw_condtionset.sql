-- Adds a row to fw_condtionset.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_condtionset(
  p_body_id IN NUMBER,
  p_condtion_id IN NUMBER,
  p_standby_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_condtionset(auto_id, body_id, condtion_id, standby_id, memo)
  VALUES (seq_fw_condtionset.nextval, p_body_id, p_condtion_id, p_standby_id, p_memo);
  p_flag := '0';
END;
$$
DELIMITER ;
