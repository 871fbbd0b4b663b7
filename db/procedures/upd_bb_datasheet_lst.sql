-- Changes a data sheet; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_bb_datasheet_lst(
  p_datasheet_id IN NUMBER,
  p_datasheet_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_datasheet_name IN VARCHAR2,
  p_url IN VARCHAR2,
  p_test_url IN VARCHAR2,
  p_use_flag IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_modify_time IN DATE,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM bb_datasheet_lst WHERE datasheet_name = p_datasheet_name AND datasheet_id <> p_datasheet_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE bb_datasheet_lst SET datasheet_type_id = p_datasheet_type_id,
         modify_by = p_modify_by,
         use_state_id = p_use_state_id,
         datasheet_name = p_datasheet_name,
         url = p_url,
         test_url = p_test_url,
         use_flag = p_use_flag,
         memo = p_memo,
         place = p_place,
         modify_time = p_modify_time
   WHERE datasheet_id = p_datasheet_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
