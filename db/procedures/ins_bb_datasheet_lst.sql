-- Adds a data sheet; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_bb_datasheet_lst(
  p_datasheet_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_datasheet_name IN VARCHAR2,
  p_url IN VARCHAR2,
  p_test_url IN VARCHAR2,
  p_use_flag IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM bb_datasheet_lst WHERE datasheet_name = p_datasheet_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO bb_datasheet_lst(datasheet_id, datasheet_type_id, create_by, use_state_id, datasheet_name, url, test_url, use_flag, memo, place, create_time)
  VALUES (seq_bb_datasheet_lst.nextval, p_datasheet_type_id, p_create_by, p_use_state_id, p_datasheet_name, p_url, p_test_url, p_use_flag, p_memo, seq_bb_datasheet_lst.currval, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
