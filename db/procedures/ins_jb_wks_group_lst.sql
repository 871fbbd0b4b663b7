-- Adds a workstation group; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jb_wks_group_lst(
  p_wks_group_name IN VARCHAR2,
  p_parent_id IN NUMBER,
  p_use_flag IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jb_wks_group_lst WHERE wks_group_name = p_wks_group_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jb_wks_group_lst(wks_group_id, wks_group_name, parent_id, use_flag, order_id)
  VALUES (seq_jb_wks_group_lst.nextval, p_wks_group_name, p_parent_id, p_use_flag, seq_jb_wks_group_lst.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
