-- Links combo p_com_id_join to combo p_com_id and returns the link id; E0001 when they are linked already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_tc_com_inner(
  p_com_id IN NUMBER,
  p_com_id_join IN NUMBER,
  p_flag OUT VARCHAR2,
  p_newcid OUT NUMBER)
AS
  n NUMBER(10);
  v_id NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM tc_com_inner WHERE com_id = p_com_id AND com_id_join = p_com_id_join;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  v_id := seq_tc_com_inner.nextval;
  INSERT INTO tc_com_inner(join_id, com_id, com_id_join) VALUES (v_id, p_com_id, p_com_id_join);
  p_newcid := v_id;
  p_flag := '0';
END;
$$
DELIMITER ;
