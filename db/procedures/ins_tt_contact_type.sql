-- Adds a row to tt_contact_type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_contact_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_contact_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tt_contact_type WHERE contact_type_name = p_contact_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tt_contact_type(contact_type_id, create_by, use_state_id, contact_type_name, memo, "key", is_show, is_defalt_show, can_del, create_time, place, pym)
  VALUES (seq_tt_contact_type.nextval, p_create_by, p_use_state_id, p_contact_type_name, p_memo, p_key, p_is_show, p_is_defalt_show, p_can_del, sysdate, seq_tt_contact_type.currval, f_pym(p_contact_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
