-- Changes a time interval; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_time_interval_lst(
  p_time_interval_id IN NUMBER,
  p_time_interval_name IN VARCHAR2,
  p_type_id IN NUMBER,
  p_begin_date IN DATE,
  p_end_date IN DATE,
  p_aweek IN VARCHAR2,
  p_begin_time IN VARCHAR2,
  p_end_time IN VARCHAR2,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_time_interval_lst WHERE time_interval_name = p_time_interval_name AND time_interval_id <> p_time_interval_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_time_interval_lst SET time_interval_name = p_time_interval_name, type_id = p_type_id, begin_date = p_begin_date, end_date = p_end_date, aweek = p_aweek, begin_time = p_begin_time, end_time = p_end_time, use_flag = p_use_flag
   WHERE time_interval_id = p_time_interval_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
