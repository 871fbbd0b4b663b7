-- Adds a pay mode; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_sf_pay_mode(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_pay_mode_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_pay_mode WHERE pay_mode_name = p_pay_mode_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO sf_pay_mode(pay_mode_id, create_by, use_state_id, pay_mode_name, memo, "key", is_show, is_defalt_show, create_time, place, pym)
  VALUES (seq_sf_pay_mode.nextval, p_create_by, p_use_state_id, p_pay_mode_name, p_memo, p_key, p_is_show, p_is_defalt_show, sysdate, seq_sf_pay_mode.currval, f_pym(p_pay_mode_name));
  p_flag := '0';
END;
$$
DELIMITER ;
