-- Changes the priority and time of a combination in a department; E0001 when it is there already, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_department_power(
  p_depa_power_id IN NUMBER,
  p_depa_id IN NUMBER,
  p_com_id IN NUMBER,
  p_level_num IN NUMBER,
  p_seconds IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_department_power WHERE depa_id = p_depa_id AND com_id = p_com_id AND depa_power_id <> p_depa_power_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE w_department_power SET depa_id = p_depa_id, com_id = p_com_id, level_num = p_level_num, seconds = p_seconds
   WHERE depa_power_id = p_depa_power_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
