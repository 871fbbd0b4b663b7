-- Changes a pay mode; E0001 when the name is taken, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_sf_pay_mode(
  p_pay_mode_id IN NUMBER,
  p_modify_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_pay_mode_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_place IN NUMBER,
  p_key IN VARCHAR2,
  p_is_show IN NUMBER,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM sf_pay_mode WHERE pay_mode_name = p_pay_mode_name AND pay_mode_id <> p_pay_mode_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE sf_pay_mode SET modify_by = p_modify_by, use_state_id = p_use_state_id, pay_mode_name = p_pay_mode_name, memo = p_memo, place = p_place, "key" = p_key, is_show = p_is_show, is_defalt_show = p_is_defalt_show, modify_time = sysdate, pym = f_pym(p_pay_mode_name)
   WHERE pay_mode_id = p_pay_mode_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
