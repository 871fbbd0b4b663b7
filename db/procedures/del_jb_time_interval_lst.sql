-- Deletes a time interval; E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_time_interval_lst(
  p_time_interval_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM jb_time_interval_lst WHERE time_interval_id = p_time_interval_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
