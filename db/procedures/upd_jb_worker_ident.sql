-- Changes a worker's identity details; E0002 when they are missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_worker_ident(
  p_worker_id IN NUMBER, p_specialty_id IN NUMBER, p_discipline_id IN NUMBER, p_academic_level_id IN NUMBER,
  p_sex_id IN NUMBER, p_birthday IN DATE, p_email IN VARCHAR2, p_remark IN VARCHAR2, p_flag OUT VARCHAR2)
AS
BEGIN
  UPDATE jb_worker_ident SET specialty_id = p_specialty_id, discipline_id = p_discipline_id, academic_level_id = p_academic_level_id,
         sex_id = p_sex_id, birthday = p_birthday, email = p_email, remark = p_remark
   WHERE worker_id = p_worker_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
