-- Adds a worker's identity details (birthday as the short date text of the client: year first as
-- 'yyyy-mm-dd' or 'yyyy/mm/dd', else 'mm/dd/yyyy'); E0001 when the worker has them already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_worker_ident(
  p_worker_id IN NUMBER, p_specialty_id IN NUMBER, p_discipline_id IN NUMBER, p_academic_level_id IN NUMBER,
  p_sex_id IN NUMBER, p_birthday IN VARCHAR2, p_email IN VARCHAR2, p_remark IN VARCHAR2, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_worker_ident WHERE worker_id = p_worker_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_worker_ident(worker_id, specialty_id, discipline_id, academic_level_id, sex_id, birthday, email, create_time, remark)
  VALUES (p_worker_id, p_specialty_id, p_discipline_id, p_academic_level_id, p_sex_id, CASE WHEN instr(p_birthday, '/') IN (2, 3) THEN to_date(p_birthday, 'mm/dd/yyyy') ELSE to_date(replace(p_birthday, '/', '-'), 'yyyy-mm-dd') END, p_email, sysdate, p_remark);
  p_flag := '0';
END;
$$
DELIMITER ;
