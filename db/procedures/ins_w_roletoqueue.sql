-- Adds a queue granted to a role; E0001 when it is there already.
DELIMITER $$
CREATE OR REPLACE PROCEDURE ins_w_roletoqueue(
  p_role_id IN NUMBER,
  p_queue_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_roletoqueue WHERE role_id = p_role_id AND queue_id = p_queue_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  INSERT INTO w_roletoqueue(auto_id, role_id, queue_id)
  VALUES (seq_w_roletoqueue.nextval, p_role_id, p_queue_id);
  p_flag := '0';
END;
$$
DELIMITER ;
