-- Replaces a function's controls with the p_count ids listed (comma separated) in p_ctrl_mdl_id_string.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_or_upd_jb_fun_ctrl(p_function_id IN NUMBER, p_create_by IN NUMBER, p_flag OUT VARCHAR2, p_ctrl_mdl_id_string IN VARCHAR2, p_count IN NUMBER)
AS
  s VARCHAR2(4000) := p_ctrl_mdl_id_string || ',';
  k NUMBER(10);
  i NUMBER(10) := 0;
BEGIN
  DELETE FROM jb_fun_ctrl WHERE function_id = p_function_id;
  WHILE i < p_count AND instr(s, ',') > 0 LOOP
    k := to_number(substr(s, 1, instr(s, ',') - 1));
    s := substr(s, instr(s, ',') + 1);
    INSERT INTO jb_fun_ctrl(function_id, ctrl_mdl_id, create_by, create_time, fun_ctrl_id) VALUES (p_function_id, k, p_create_by, sysdate, seq_jb_fun_ctrl.nextval);
    i := i + 1;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
