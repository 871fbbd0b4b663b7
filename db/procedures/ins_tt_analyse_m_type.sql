-- Adds a row to tt_analyse_m_type; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tt_analyse_m_type(
  p_create_by IN NUMBER,
  p_use_state_id IN NUMBER,
  p_analyse_m_type_name IN VARCHAR2,
  p_memo IN VARCHAR2,
  p_key IN VARCHAR2,
  p_is_defalt_show IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tt_analyse_m_type WHERE analyse_m_type_name = p_analyse_m_type_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO tt_analyse_m_type(analyse_m_type_id, create_by, use_state_id, analyse_m_type_name, memo, "key", is_defalt_show, create_time, place, pym)
  VALUES (seq_tt_analyse_m_type.nextval, p_create_by, p_use_state_id, p_analyse_m_type_name, p_memo, p_key, p_is_defalt_show, sysdate, seq_tt_analyse_m_type.currval, f_pym(p_analyse_m_type_name));
  p_flag := '0';
END;
$$
DELIMITER ;
