-- Replaces a worker's client classes with the p_count ids listed (comma separated) in p_class_id_string.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_or_upd_jb_wk_class(p_worker_id IN NUMBER, p_create_by IN NUMBER, p_class_id_string IN VARCHAR2, p_count IN NUMBER, p_flag OUT VARCHAR2)
AS
  s VARCHAR2(4000) := p_class_id_string || ',';
  k NUMBER(10);
  i NUMBER(10) := 0;
BEGIN
  DELETE FROM jb_wk_class WHERE worker_id = p_worker_id;
  WHILE i < p_count AND instr(s, ',') > 0 LOOP
    k := to_number(substr(s, 1, instr(s, ',') - 1));
    s := substr(s, instr(s, ',') + 1);
    INSERT INTO jb_wk_class(worker_id, client_class_id, create_by, create_time, wk_class_id) VALUES (p_worker_id, k, p_create_by, sysdate, seq_jb_wk_class.nextval);
    i := i + 1;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
