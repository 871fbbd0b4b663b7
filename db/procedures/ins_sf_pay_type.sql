-- Adds a pay type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_sf_pay_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_pay_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_pym IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_pay_type WHERE pay_type_name = p_pay_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO sf_pay_type(pay_type_id, create_by, use_state_id, pay_type_name, memo, place, pym, "key", is_show, is_defalt_show, create_time)
  VALUES (seq_sf_pay_type.nextval, p_create_by, p_use_state_id, p_pay_type_name, p_memo, p_place, p_pym, p_key, p_is_show, p_is_defalt_show, sysdate);
  p_flag := '0';
END;
$$
DELIMITER ;
