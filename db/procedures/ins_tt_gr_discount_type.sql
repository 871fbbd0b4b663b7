-- Adds a row to tt_gr_discount_type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_gr_discount_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_gr_discount_type_name IN VARCHAR2,
  p_discont IN NUMBER,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tt_gr_discount_type WHERE gr_discount_type_name = p_gr_discount_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tt_gr_discount_type(gr_discount_type_id, create_by, use_state_id, gr_discount_type_name, discont, memo, place, "key", is_show, is_defalt_show, pym)
  VALUES (seq_tt_gr_discount_type.nextval, p_create_by, p_use_state_id, p_gr_discount_type_name, p_discont, p_memo, p_place, p_key, p_is_show, p_is_defalt_show, f_pym(p_gr_discount_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
