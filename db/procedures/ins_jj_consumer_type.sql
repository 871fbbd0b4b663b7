-- Adds a row to jj_consumer_type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_jj_consumer_type(
  p_create_by IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_consumer_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM jj_consumer_type WHERE consumer_type_name = p_consumer_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO jj_consumer_type(consumer_type_id, create_by, modify_by, use_state_id, consumer_type_name, memo, "key", is_show, is_defalt_show, create_time, place, pym)
  VALUES (seq_jj_consumer_type.nextval, p_create_by, p_modify_by, p_use_state_id, p_consumer_type_name, p_memo, p_key, p_is_show, p_is_defalt_show, sysdate, seq_jj_consumer_type.currval, f_pym(p_consumer_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
