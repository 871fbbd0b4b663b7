-- Removes all items of a worker; E0002 when there are none.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_xm_worker_item_210703(
  p_worker_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM xm_worker_item WHERE worker_id = p_worker_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
