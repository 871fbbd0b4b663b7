-- Deletes the walking time from one department to another; E0002 when the row is missing.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_w_depa_distance(
  p_depa_distance_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM w_depa_distance WHERE depa_distance_id = p_depa_distance_id;
  IF SQL%ROWCOUNT = 0 THEN
    p_flag := 'E0002';
    RETURN;
  END IF;
  p_flag := '0';
END;
$$
DELIMITER ;
