-- Changes a department; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_department_lst_191228(
  p_depa_id IN NUMBER, p_depa_name IN VARCHAR2, p_parent_id IN NUMBER, p_order_id IN NUMBER, p_use_flag IN NUMBER,
  p_status IN NUMBER, p_level_num IN NUMBER, p_max_proc_num IN NUMBER, p_max_wait_num IN NUMBER, p_simultaneity_num IN NUMBER,
  p_created_by IN NUMBER, p_itemks_id IN NUMBER, p_SEX_ID IN NUMBER, p_IS_SPECIAL IN NUMBER, p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_department_lst WHERE depa_name = p_depa_name AND depa_id <> p_depa_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_department_lst SET depa_name = p_depa_name, parent_id = p_parent_id, order_id = p_order_id, use_flag = p_use_flag,
         pym = f_pym(p_depa_name), status = p_status, level_num = p_level_num, max_proc_num = p_max_proc_num, max_wait_num = p_max_wait_num,
         simultaneity_num = p_simultaneity_num, created_by = p_created_by, itemks_id = p_itemks_id, sex_id = p_SEX_ID, is_special = p_IS_SPECIAL
   WHERE depa_id = p_depa_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
