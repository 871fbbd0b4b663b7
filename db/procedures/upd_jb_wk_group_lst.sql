-- Changes a worker group; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_jb_wk_group_lst(
  p_group_id IN NUMBER,
  p_group_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_order_id IN NUMBER,
  p_user_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_wk_group_lst WHERE group_name = p_group_name AND group_id <> p_group_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE jb_wk_group_lst SET group_name = p_group_name, parent_id = p_parent_id, order_id = p_order_id, user_flag = p_user_flag
   WHERE group_id = p_group_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
