-- Adds a time interval; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_time_interval_lst(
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
  SELECT count(*) INTO n FROM jb_time_interval_lst WHERE time_interval_name = p_time_interval_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_time_interval_lst(time_interval_id, time_interval_name, type_id, begin_date, end_date, aweek, begin_time, end_time, use_flag)
  VALUES (seq_jb_time_interval_lst.nextval, p_time_interval_name, p_type_id, p_begin_date, p_end_date, p_aweek, p_begin_time, p_end_time, p_use_flag);
  p_flag := '0';
END;
$$
DELIMITER ;
