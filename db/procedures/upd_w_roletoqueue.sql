-- Changes a queue granted to a role; E0001 when it is there already, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE upd_w_roletoqueue(
  p_auto_id IN NUMBER,
  p_role_id IN NUMBER,
  p_queue_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM w_roletoqueue WHERE role_id = p_role_id AND queue_id = p_queue_id AND auto_id <> p_auto_id;
  IF n > 0 THEN
    p_flag := 'E0001';
    RETURN;
  END IF;
  UPDATE w_roletoqueue SET role_id = p_role_id, queue_id = p_queue_id
   WHERE auto_id = p_auto_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
