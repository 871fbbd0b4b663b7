-- Changes a row of tc_com_group; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tc_com_group(
  p_tc_com_group_id IN NUMBER,
  p_tc_com_group_name IN VARCHAR2,
  p_place IN NUMBER,
  p_use_state_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_com_group WHERE tc_com_group_name = p_tc_com_group_name AND tc_com_group_id <> p_tc_com_group_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE tc_com_group SET tc_com_group_name = p_tc_com_group_name,
         place = p_place,
         use_state_id = p_use_state_id,
         modify_by = p_modify_by,
         memo = p_memo,
         modify_time = sysdate,
         pym = f_pym(p_tc_com_group_name)
   WHERE tc_com_group_id = p_tc_com_group_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
