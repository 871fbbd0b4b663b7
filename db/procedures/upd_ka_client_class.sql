-- Changes a row of ka_client_class; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ka_client_class(
  p_client_class_id IN NUMBER,
  p_client_class_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_place IN NUMBER,
  p_memo IN VARCHAR2,
  p_can_del IN NUMBER,
  p_class_name IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ka_client_class WHERE class_name = p_class_name AND client_class_id <> p_client_class_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE ka_client_class SET client_class_type_id = p_client_class_type_id, modify_by = p_modify_by, use_state_id = p_use_state_id, place = p_place, memo = p_memo, can_del = p_can_del, class_name = p_class_name, modify_time = sysdate
   WHERE client_class_id = p_client_class_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
