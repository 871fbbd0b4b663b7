-- Replaces a worker's client levels with the p_count ids listed (comma separated) in p_level_id_string.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_or_upd_Worker_ClientLevels(p_worker_id IN NUMBER, p_level_id_string IN VARCHAR2, p_create_by IN NUMBER, p_count IN NUMBER, p_flag OUT VARCHAR2)
AS
  s VARCHAR2(4000) := p_level_id_string || ',';
  k NUMBER(10);
  i NUMBER(10) := 0;
BEGIN
  DELETE FROM worker_clientclass WHERE worker_id = p_worker_id;
  WHILE i < p_count AND instr(s, ',') > 0 LOOP
    k := to_number(substr(s, 1, instr(s, ',') - 1));
    s := substr(s, instr(s, ',') + 1);
    INSERT INTO worker_clientclass(worker_id, client_class_id, create_by, create_time) VALUES (p_worker_id, k, p_create_by, sysdate);
    i := i + 1;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
