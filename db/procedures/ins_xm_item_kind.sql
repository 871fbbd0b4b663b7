-- Adds a row to xm_item_kind; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_item_kind(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_item_kind_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_item_kind WHERE item_kind_name = p_item_kind_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_xm_item_kind.nextval;
  INSERT INTO xm_item_kind(item_kind_id, create_by, use_state_id, item_kind_name, memo, "key", is_defalt_show, is_show, can_del, place, create_time, pym)
  VALUES (v_id, p_create_by, p_use_state_id, p_item_kind_name, p_memo, p_key, p_is_defalt_show, p_is_show, p_can_del, v_id, sysdate, f_pym(p_item_kind_name));
  p_flag := '0';
END;
$$
DELIMITER ;
