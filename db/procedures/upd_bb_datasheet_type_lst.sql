-- Changes a data-sheet type; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_bb_datasheet_type_lst(
  p_datasheet_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_datasheet_type_name IN VARCHAR2,
  p_father IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_pym IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_modify_time IN DATE,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM bb_datasheet_type_lst WHERE datasheet_type_name = p_datasheet_type_name AND datasheet_type_id <> p_datasheet_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE bb_datasheet_type_lst SET modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         datasheet_type_name = p_datasheet_type_name,
         father = p_father,
         memo = p_memo,
         place = p_place,
         pym = nvl(p_pym, f_pym(p_datasheet_type_name)),
         "key" = p_key,
         can_del = p_can_del,
         is_show = p_is_show,
         is_defalt_show = p_is_defalt_show,
         modify_time = p_modify_time
   WHERE datasheet_type_id = p_datasheet_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
