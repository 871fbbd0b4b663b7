-- Withdraws a storage request; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tj_report_storage_req(
  p_storage_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM tj_report_storage WHERE storage_id = p_storage_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
