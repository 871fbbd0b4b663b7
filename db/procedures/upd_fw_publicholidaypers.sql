-- Changes a row of fw_publicholidaypers; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_fw_publicholidaypers(
  p_auto_id IN NUMBER,
  p_holiday_id IN NUMBER,
  p_cid IN NUMBER,
  p_group_id IN NUMBER,
  p_tipbody IN VARCHAR2,
  p_is_dispose IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE fw_publicholidaypers SET holiday_id = p_holiday_id, cid = p_cid, group_id = p_group_id, tipbody = p_tipbody, is_dispose = p_is_dispose
   WHERE auto_id = p_auto_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
