-- Deletes a department; E0003 while workers belong to it, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_jb_department_lst(p_depa_id IN NUMBER, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_worker_lst WHERE depa_id = p_depa_id;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM jb_department_lst WHERE depa_id = p_depa_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
