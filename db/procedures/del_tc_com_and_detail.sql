-- Deletes a combo with its items; E0003 when it may not be deleted, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tc_com_and_detail(
  p_com_id IN NUMBER,
  p_worker_id IN NUMBER,
  p_worker_ip IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_com WHERE com_id = p_com_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM tc_com_detail WHERE com_id = p_com_id;
  DELETE FROM tc_com WHERE com_id = p_com_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
