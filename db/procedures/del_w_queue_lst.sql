-- Deletes a work queue; E0003 while items or roles refer to it, E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_w_queue_lst(
  p_queue_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
  n NUMBER(10);
BEGIN
  SELECT count(*) INTO n FROM dual WHERE EXISTS (SELECT 1 FROM w_queue_item_lst WHERE queue_id = p_queue_id)
     OR EXISTS (SELECT 1 FROM w_roletoqueue WHERE queue_id = p_queue_id);
  IF n > 0 THEN
    p_flag := 'E0003';
    RETURN;
  END IF;
  DELETE FROM w_queue_lst WHERE queue_id = p_queue_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
