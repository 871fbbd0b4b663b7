-- Adds the queue of a service body; E0001 when it is there already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_queuetoserver_set(
  p_body_id IN NUMBER,
  p_queue_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_queuetoserver_set WHERE body_id = p_body_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO w_queuetoserver_set(auto_id, body_id, queue_id)
  VALUES (seq_w_queuetoserver_set.nextval, p_body_id, p_queue_id);
  p_flag := '0';
END;
$$
DELIMITER ;
