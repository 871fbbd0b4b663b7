-- Changes a row of fw_condtionset; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_condtionset(
  p_auto_id IN NUMBER,
  p_body_id IN NUMBER,
  p_condtion_id IN NUMBER,
  p_standby_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_condtionset SET body_id = p_body_id, condtion_id = p_condtion_id, standby_id = p_standby_id, memo = p_memo
   WHERE auto_id = p_auto_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
