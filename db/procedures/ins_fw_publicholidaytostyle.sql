-- Adds a row to fw_publicholidaytostyle.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_fw_publicholidaytostyle(
  p_holiday_id IN NUMBER,
  p_sercreate_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  INSERT INTO fw_publicholidaytostyle(auto_id, holiday_id, sercreate_id)
  VALUES (seq_fw_publicholidaytostyle.nextval, p_holiday_id, p_sercreate_id);
  p_flag := '0';
END;
$$
DELIMITER ;
