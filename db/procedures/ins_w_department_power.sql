-- Adds the priority and time of a combination in a department; E0001 when it is there already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_department_power(
  p_depa_id IN NUMBER,
  p_com_id IN NUMBER,
  p_level_num IN NUMBER,
  p_seconds IN NUMBER,
  p_created_by IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_department_power WHERE depa_id = p_depa_id AND com_id = p_com_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO w_department_power(depa_power_id, depa_id, com_id, level_num, seconds, created_by, created_time)
  VALUES (seq_w_department_power.nextval, p_depa_id, p_com_id, p_level_num, p_seconds, p_created_by, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
