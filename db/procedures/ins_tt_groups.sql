-- Adds a group and returns its id (-1 when refused); -50 when its father has a group of that name, -100 when the code is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_groups(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_group_name IN VARCHAR2,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_trade_type_id IN NUMBER,
  p_client_class_id IN NUMBER,
  p_flag OUT VARCHAR2,
  p_tt_group_id OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  p_tt_group_id := '-1';
  SELECT count(*) INTO n FROM tt_groups WHERE nvl(father, 0) = nvl(p_father, 0) AND group_name = p_group_name;
  IF n > 0 THEN
    p_flag := '-50';
    RETURN;
  END IF;
  SELECT count(*) INTO n FROM tt_groups WHERE "key" = p_key;
  IF n > 0 THEN
    p_flag := '-100';
    RETURN;
  END IF;
  v_id := seq_tt_groups.nextval;
  INSERT INTO tt_groups(group_id, create_by, create_time, use_state_id, group_name, father, memo, place, pym, "key", trade_type_id, client_class_id)
  VALUES (v_id, p_create_by, sysdate, p_use_state_id, p_group_name, p_father, p_memo, v_id, f_pym(p_group_name), p_key, p_trade_type_id, p_client_class_id);
  p_tt_group_id := v_id;
  p_flag := '0';
END;
$$
DELIMITER ;
