-- Changes a row of ka_card_type; E0001 when the name is taken, E0002 when it is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_ka_card_type(
  p_card_type_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_card_type_name IN VARCHAR2,
  p_persons IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_can_del IN NUMBER,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM ka_card_type WHERE card_type_name = p_card_type_name AND card_type_id <> p_card_type_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE ka_card_type SET modify_by = p_modify_by, use_state_id = p_use_state_id, card_type_name = p_card_type_name, persons = p_persons, memo = p_memo, place = p_place, "key" = p_key, can_del = p_can_del, is_show = p_is_show, is_defalt_show = p_is_defalt_show, modify_time = sysdate, pym = f_pym(p_card_type_name)
   WHERE card_type_id = p_card_type_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
