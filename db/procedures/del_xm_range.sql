-- Deletes rows of xm_range, E0002 when none is there.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_xm_range(
  p_range_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM xm_range WHERE range_id = p_range_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
