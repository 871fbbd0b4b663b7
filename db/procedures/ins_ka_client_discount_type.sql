-- Adds a row to ka_client_discount_type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_ka_client_discount_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_client_discount_type_name IN VARCHAR2,
  p_discount IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ka_client_discount_type WHERE client_discount_type_name = p_client_discount_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO ka_client_discount_type(client_discount_type_id, create_by, use_state_id, client_discount_type_name, discount, "key", is_show, is_defalt_show, memo, create_time, place, pym)
  VALUES (seq_ka_client_discount_type.nextval, p_create_by, p_use_state_id, p_client_discount_type_name, p_discount, p_key, p_is_show, p_is_defalt_show, p_memo, sysdate, seq_ka_client_discount_type.currval, f_pym(p_client_discount_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
