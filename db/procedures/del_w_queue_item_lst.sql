-- Deletes an item of a work queue; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_w_queue_item_lst(
  p_queue_item_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM w_queue_item_lst WHERE queue_item_id = p_queue_item_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
