-- Adds a row to fw_publicholidaypers.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_publicholidaypers(
  p_holiday_id IN NUMBER,
  p_cid IN NUMBER,
  p_group_id IN NUMBER,
  p_tipbody IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_publicholidaypers(auto_id, holiday_id, cid, group_id, tipbody, is_dispose, create_time)
  VALUES (seq_fw_publicholidaypers.nextval, p_holiday_id, p_cid, p_group_id, p_tipbody, 0, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
