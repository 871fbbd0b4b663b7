-- Sets the departments (items) a worker checks to p_item_id_string (p_count comma-separated ids).
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_or_upd_xm_worker_items(
  p_worker_id IN NUMBER,
  p_item_id_string IN VARCHAR2,
  p_create_by IN NUMBER,
  p_count IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM xm_worker_item WHERE worker_id = p_worker_id;
  FOR i IN 1 .. nvl(p_count, 0) LOOP
    IF length(trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1))) > 0 THEN
      INSERT INTO xm_worker_item(worker_item_id, worker_id, item_id, use_state_id, place, create_by, create_time) VALUES (seq_xm_worker_item.nextval, p_worker_id, trim(substring_index(substring_index(p_item_id_string, ',', i), ',', -1)), 1, i, p_create_by, sysdate);
    END IF;
  END LOOP;
  p_flag := '0';
END;
$$
DELIMITER ;
