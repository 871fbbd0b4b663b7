-- Deletes the priority and time of a combination in a department; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_w_department_power(
  p_depa_power_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM w_department_power WHERE depa_power_id = p_depa_power_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
