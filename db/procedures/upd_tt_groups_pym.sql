-- Changes a group; -50 when its father has another group of that name, -100 when the code is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_tt_groups_pym(
  p_group_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_group_name IN VARCHAR2,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_pym IN VARCHAR2,
  p_trade_type_id IN NUMBER,
  p_client_class_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tt_groups WHERE nvl(father, 0) = nvl(p_father, 0) AND group_name = p_group_name AND group_id <> p_group_id;
  IF n > 0 THEN
    p_flag := '-50';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM tt_groups WHERE "key" = p_key AND group_id <> p_group_id;
  IF n > 0 THEN
    p_flag := '-100';
    RETURN;
  END IF;
  UPDATE tt_groups SET modify_by = p_modify_by, modify_time = sysdate, use_state_id = p_use_state_id, group_name = p_group_name, father = p_father,
         memo = p_memo, place = p_place, "key" = p_key, pym = nvl(p_pym, f_pym(p_group_name)), trade_type_id = p_trade_type_id, client_class_id = p_client_class_id
   WHERE group_id = p_group_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
