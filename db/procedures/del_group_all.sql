-- Deletes a group with its members, managers, contacts, extra information and batches;
-- E0003 when one of its batches has registrations, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_group_all(
  p_group_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tt_gr_batchl_reg x JOIN tt_gr_batch b ON b.gr_batch_id = x.gr_batch_id WHERE b.group_id = p_group_id;
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM tt_groups WHERE group_id = p_group_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  DELETE FROM tt_gr_client WHERE group_id = p_group_id;
  DELETE FROM tt_gr_manager WHERE group_id = p_group_id;
  DELETE FROM tt_gr_contact WHERE group_id = p_group_id;
  DELETE FROM tt_gr_ext_info WHERE group_id = p_group_id;
  DELETE FROM tt_gr_batch WHERE group_id = p_group_id;
  p_flag := '0';
END;
$$
DELIMITER ;
