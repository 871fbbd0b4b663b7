-- Deletes rows of tc_com_group; E0003 when one may not be deleted, E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tc_com_group(
  p_tc_com_group_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_com_group WHERE tc_com_group_id = p_tc_com_group_id AND can_del = 0;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM tc_com_group WHERE tc_com_group_id = p_tc_com_group_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
