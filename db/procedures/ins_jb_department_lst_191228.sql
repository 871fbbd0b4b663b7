-- Adds a department; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_department_lst_191228(
  p_depa_name IN VARCHAR2, p_parent_id IN NUMBER, p_status IN NUMBER, p_level_num IN NUMBER,
  p_max_proc_num IN NUMBER, p_max_wait_num IN NUMBER, p_simultaneity_num IN NUMBER, p_created_by IN NUMBER,
  p_itemks_id IN NUMBER, p_SEX_ID IN NUMBER, p_IS_SPECIAL IN NUMBER, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_department_lst WHERE depa_name = p_depa_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_department_lst(depa_id, depa_name, parent_id, order_id, use_flag, pym, status, level_num, max_proc_num, max_wait_num,
         simultaneity_num, created_by, itemks_id, sex_id, is_special, create_time)
  VALUES (seq_jb_department_lst.nextval, p_depa_name, p_parent_id, seq_jb_department_lst.currval, 1, f_pym(p_depa_name), p_status, p_level_num,
         p_max_proc_num, p_max_wait_num, p_simultaneity_num, p_created_by, p_itemks_id, p_SEX_ID, p_IS_SPECIAL, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
