-- Changes a row of fw_publicholidaytostyle; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_publicholidaytostyle(
  p_auto_id IN NUMBER,
  p_holiday_id IN NUMBER,
  p_sercreate_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_publicholidaytostyle SET holiday_id = p_holiday_id, sercreate_id = p_sercreate_id
   WHERE auto_id = p_auto_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
