-- Adds a data-sheet type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_bb_datasheet_type_lst(
  p_create_by IN NUMBER,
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
  p_create_time IN DATE,
  p_modify_time IN DATE,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM bb_datasheet_type_lst WHERE datasheet_type_name = p_datasheet_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO bb_datasheet_type_lst(datasheet_type_id, create_by, modify_by, use_state_id, datasheet_type_name, father, memo, place, pym, "key", can_del, is_show, is_defalt_show, create_time)
  VALUES (seq_bb_datasheet_type_lst.nextval, p_create_by, p_modify_by, p_use_state_id, p_datasheet_type_name, p_father, p_memo, p_place, nvl(p_pym, f_pym(p_datasheet_type_name)), p_key, p_can_del, p_is_show, p_is_defalt_show, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
