-- Deletes every department setting of a combination; E0003 while someone in the queue still has it unchecked.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_power_by_com_id(
  p_com_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_dispose_num_lst d, tj_person_meal m
   WHERE m.reg_id = d.reg_id AND m.com_id = p_com_id AND nvl(m.is_checked, 0) = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM w_department_power WHERE com_id = p_com_id;
  p_flag := '0';
END;
$$
DELIMITER ;
