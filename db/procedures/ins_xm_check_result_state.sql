-- Adds a row to xm_check_result_state; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_xm_check_result_state(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_check_result_flag_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM xm_check_result_state WHERE check_result_flag_name = p_check_result_flag_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_xm_check_result_state.nextval;
  INSERT INTO xm_check_result_state(check_result_flag_id, create_by, use_state_id, check_result_flag_name, memo, "key", is_defalt_show, is_show, can_del, place, create_time, pym)
  VALUES (v_id, p_create_by, p_use_state_id, p_check_result_flag_name, p_memo, p_key, p_is_defalt_show, p_is_show, p_can_del, v_id, sysdate, f_pym(p_check_result_flag_name));
  p_flag := '0';
END;
$$
DELIMITER ;
