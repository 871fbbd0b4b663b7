-- Adds a row to kh_client_use_state; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_kh_client_use_state(
  p_create_by IN NUMBER,
  p_client_use_state_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_is_show IN NUMBER,
  p_can_del IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM kh_client_use_state WHERE client_use_state_name = p_client_use_state_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO kh_client_use_state(client_use_state_id, create_by, client_use_state_name, memo, "key", is_defalt_show, is_show, can_del, create_time, place, pym)
  VALUES (seq_kh_client_use_state.nextval, p_create_by, p_client_use_state_name, p_memo, p_key, p_is_defalt_show, p_is_show, p_can_del, sysdate, seq_kh_client_use_state.currval, f_pym(p_client_use_state_name));
  p_flag := '0';
END;
$$
DELIMITER ;
