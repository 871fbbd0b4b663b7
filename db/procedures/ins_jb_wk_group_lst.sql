-- Adds a worker group; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_wk_group_lst(
  p_group_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_user_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_wk_group_lst WHERE group_name = p_group_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_wk_group_lst(group_id, group_name, parent_id, user_flag, order_id)
  VALUES (seq_jb_wk_group_lst.nextval, p_group_name, p_parent_id, p_user_flag, seq_jb_wk_group_lst.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
