-- Deletes a group; E0003 when it has sub-groups, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_tt_groups(
  p_group_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tt_groups WHERE father = p_group_id;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM tt_groups WHERE group_id = p_group_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
