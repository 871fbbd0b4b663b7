-- Deletes all walking times from one department, so that its list can be written anew.
DELIMITER $$
CREATE OR REPLACE PROCEDURE del_w_DISTANCE_by_depa_id(
  p_depa_id IN NUMBER,
  p_flag OUT VARCHAR2)
AS
BEGIN
  DELETE FROM w_depa_distance WHERE depa_id = p_depa_id;
  p_flag := '0';
END;
$$
DELIMITER ;
