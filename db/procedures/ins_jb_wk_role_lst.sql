-- Adds a role; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_wk_role_lst(
  p_role_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_wk_role_lst WHERE role_name = p_role_name AND parent_id = p_parent_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_wk_role_lst(role_id, role_name, parent_id, use_flag, order_id, create_time)
  VALUES (seq_jb_wk_role_lst.nextval, p_role_name, p_parent_id, p_use_flag, seq_jb_wk_role_lst.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
