-- Changes a row of xm_item_kind; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_xm_item_kind(
  p_item_kind_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_item_kind_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_item_kind WHERE item_kind_name = p_item_kind_name AND item_kind_id <> p_item_kind_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE xm_item_kind SET modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         item_kind_name = p_item_kind_name,
         memo = p_memo,
         place = p_place,
         "key" = p_key,
         is_defalt_show = p_is_defalt_show,
         is_show = p_is_show,
         can_del = p_can_del,
         modify_time = sysdate,
         pym = f_pym(p_item_kind_name)
   WHERE item_kind_id = p_item_kind_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
