-- Changes a row of ka_client_discount_type; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ka_client_discount_type(
  p_client_discount_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_client_discount_type_name IN VARCHAR2,
  p_discount IN NUMBER,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ka_client_discount_type WHERE client_discount_type_name = p_client_discount_type_name AND client_discount_type_id <> p_client_discount_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE ka_client_discount_type SET modify_by = p_modify_by, use_state_id = p_use_state_id, client_discount_type_name = p_client_discount_type_name, discount = p_discount, place = p_place, "key" = p_key, is_show = p_is_show, is_defalt_show = p_is_defalt_show, memo = p_memo, modify_time = sysdate, pym = f_pym(p_client_discount_type_name)
   WHERE client_discount_type_id = p_client_discount_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
