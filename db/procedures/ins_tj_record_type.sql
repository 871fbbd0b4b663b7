-- Adds a record type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tj_record_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_record_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tj_record_type WHERE record_type_name = p_record_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tj_record_type(record_type_id, create_by, use_state_id, record_type_name, memo, "key", can_del, is_show, is_defalt_show, place, pym, create_time)
  VALUES (seq_tj_record_type.nextval, p_create_by, p_use_state_id, p_record_type_name, p_memo, p_key, p_can_del, p_is_show, p_is_defalt_show, seq_tj_record_type.currval, f_pym(p_record_type_name), sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
