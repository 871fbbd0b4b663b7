-- Changes a role; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_wk_role_lst(
  p_role_id IN NUMBER,
  p_role_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_order_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_create_time IN DATE,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_wk_role_lst WHERE role_name = p_role_name AND parent_id = p_parent_id AND role_id <> p_role_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_wk_role_lst SET role_name = p_role_name, parent_id = p_parent_id, order_id = p_order_id, use_flag = p_use_flag, create_time = p_create_time
   WHERE role_id = p_role_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
