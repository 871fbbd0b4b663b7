-- Adds a row to tc_com_union; E0001 when the name is taken.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tc_com_union(
  p_tc_com_union_name IN VARCHAR2,
  p_use_state_id IN NUMBER,
  p_create_by IN NUMBER,
  p_memo IN VARCHAR2,
  p_flag OUT VARCHAR2,
  p_newcid OUT NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_com_union WHERE tc_com_union_name = p_tc_com_union_name;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_tc_com_union.nextval;
  INSERT INTO tc_com_union(tc_com_union_id, tc_com_union_name, use_state_id, create_by, memo, place, create_time, pym)
  VALUES (v_id, p_tc_com_union_name, p_use_state_id, p_create_by, p_memo, v_id, sysdate, f_pym(p_tc_com_union_name));
  p_newcid := v_id;
  p_flag := '0';
END;
$$
DELIMITER ;
