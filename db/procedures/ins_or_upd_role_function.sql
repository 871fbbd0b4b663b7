-- Replaces a role's functions with the p_count ids listed (comma separated) in p_item_id_string.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_or_upd_role_function(p_role_id IN NUMBER, p_create_by IN NUMBER, p_flag OUT VARCHAR2, p_item_id_string IN VARCHAR2, p_count IN NUMBER)
AS
  s VARCHAR2(4000) := p_item_id_string || ',';
  k NUMBER(10);
  i NUMBER(10) := 0;
BEGIN
  DELETE FROM jb_worker_role_function WHERE role_id = p_role_id;
  WHILE i < p_count AND instr(s, ',') > 0 LOOP
    k := to_number(substr(s, 1, instr(s, ',') - 1));
    s := substr(s, instr(s, ',') + 1);
    INSERT INTO jb_worker_role_function(role_id, function_id, worker_id, create_time, use_flag) VALUES (p_role_id, k, p_create_by, sysdate, 1);
    i := i + 1;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
