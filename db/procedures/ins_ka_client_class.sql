-- Adds a row to ka_client_class; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ka_client_class(
  p_client_class_type_id IN NUMBER,
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_memo IN VARCHAR2,
  p_can_del IN NUMBER,
  p_class_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ka_client_class WHERE class_name = p_class_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO ka_client_class(client_class_id, client_class_type_id, create_by, use_state_id, memo, can_del, class_name, create_time, place)
  VALUES (seq_ka_client_class.nextval, p_client_class_type_id, p_create_by, p_use_state_id, p_memo, p_can_del, p_class_name, sysdate, seq_ka_client_class.currval);
  p_flag := '0';
END;
$$
DELIMITER ;
